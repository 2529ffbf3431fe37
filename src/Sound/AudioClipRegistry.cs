/*
 * Loads every AudioClip under a Resources path when the object wakes, and exposes them through a
 * static instance. Each clip is stored in an array of code/clip pairs and in a dictionary keyed by
 * the clip's asset name, so other code can find a clip by a short code string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sound;

[Serializable]
public struct SoundSignalEntry
{
    public string Code;
    public AudioClip Clip;
}

namespace Sound
{
    public class AudioClipRegistry : MonoBehaviour
    {
        public static AudioClipRegistry Instance;

        public string ResourcePath = "Sound";

        public AudioClip[] entries;
        public SoundSignalEntry[] ss;

        public Dictionary<string, AudioClip> codeToAudioClips;

        private void Awake()
        {
            Instance = this;
            codeToAudioClips = new Dictionary<string, AudioClip>();

            // The path is relative to any Resources folder; if nothing is found, both arrays and
            // the dictionary stay empty.
            entries = Resources.LoadAll<AudioClip>(ResourcePath);

            ss = new SoundSignalEntry[entries.Length];
            for (int i = 0; i < entries.Length; i++)
            {
                AudioClip entry = entries[i];
                SoundSignalEntry ssEntry = new SoundSignalEntry { Code = entry.name, Clip = entry };
                ss[i] = ssEntry;
                // Dictionary.Add throws on a repeated key, so two clips with the same name stop
                // Awake partway through.
                codeToAudioClips.Add(ssEntry.Code, ssEntry.Clip);           
            }
        }
    }
}
