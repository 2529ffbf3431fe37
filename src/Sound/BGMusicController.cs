/*
 * Holds a static reference to itself, set in Start, so other code can reach the background
 * AudioSource assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Sound
{ 
    public class BGMusicController : MonoBehaviour
    {
        public static BGMusicController Instance;

        [SerializeField]
        public AudioSource bgSource;

        // Use this for initialization
        void Start()
        {
            Instance = this;
        }
    }
}
