/*
 * The base for everything passed over links. It records which Linkable objects a signal has passed
 * through, so a route can tell when it reaches one again.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;

namespace Transmission
{
    public class Signal
    {
        public List<Linkable> visitedList = new List<Linkable>();

        // Returns FALSE if was already visited
        public bool Visit(Linkable linkable)
        {
            // A linear scan by Equals. The first Visit with an object records it and returns true;
            // a repeat returns false.
            if (visitedList.IndexOf(linkable) == -1)
            {
                visitedList.Add(linkable);
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
