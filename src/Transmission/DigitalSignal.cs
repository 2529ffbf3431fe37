/*
 * A signal carrying a string payload, empty by default, which stations pass to their
 * RecievedDigital handlers.
 */
using UnityEngine;
using UniRx;

namespace Transmission
{
    public class DigitalSignal : Signal
    {
        public string Value = string.Empty;

        }
}
