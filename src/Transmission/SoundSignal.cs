/*
 * A signal carrying a clip to play, the digit it stands for, and whether the higher female pitch
 * applies.
 */
using UnityEngine;

namespace Transmission
{
    public class SoundSignal : Signal
    {
        public AudioClip AudioClip;
        public int number;
        public bool female;

        }
}
