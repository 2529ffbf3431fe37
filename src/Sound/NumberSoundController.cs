/*
 * Plays one clip at a time on a single AudioSource, reached through a static instance set in
 * Start. A request is refused while the source is still playing.
 */
using UnityEngine;
using Sound;

namespace Sound
{
    public class NumberSoundController : MonoBehaviour
    {
        public static NumberSoundController Instance;

        [SerializeField]
        private AudioSource radioNoiseSource;

        // Use this for initialization
        void Start()
        {
            Instance = this;
        }

        public bool IsPlaying()
        {
            return radioNoiseSource.isPlaying;
        }

        /// <summary>
        /// Returns false and plays nothing while busy. Otherwise it sets pitch to 1.2 for the
        /// female voice or back to 1 for the male one, because pitch stays on the source between
        /// calls, then returns true.
        /// </summary>
        public bool PlayIfNotBusy(AudioClip clip, bool female = false)
        {
            if (IsPlaying())
                return false;

            if(female)
                radioNoiseSource.pitch = 1.2f;
            else
                radioNoiseSource.pitch = 1f;

            radioNoiseSource.PlayOneShot(clip);

            return true;
        }
    }
}
