/*
 * A signal carrying a single float value.
 */
using UnityEngine;
using UniRx;

namespace Transmission
{
    public class AnalogSignal : Signal
    {
        public float Value;

        }
}
