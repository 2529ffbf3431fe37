/*
 * Bends the pitch of a noise AudioSource as the reactive dial value changes. The subscription is
 * made in Start, which also sets the static instance the handler checks.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UniRx;

namespace Sound
{
    public class RadioNoiseController : MonoBehaviour
    {
        public static RadioNoiseController Instance;

        [SerializeField]
        private AudioSource radioNoiseSource;

        public FloatReactiveProperty dialShift = new FloatReactiveProperty(0f);

        // Use this for initialization
        void Start()
        {
            Instance = this;
            dialShift.Subscribe(OnDialShiftChanged);
        }

        public void OnDialShiftChanged(float newValue)
        {
            if (Instance == null) return;

            // Pitch stays between 0.75 and 1.25. For example, a dial value of 0 gives 1, and about
            // 31.4 (20·π/2) gives 1.25.
            radioNoiseSource.pitch = 1f + Mathf.Sin(newValue / 20f) * 0.25f;
        }
    }
}
