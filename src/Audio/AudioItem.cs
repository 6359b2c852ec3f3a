using UnityEngine;

namespace Audio {
    /// <summary>
    /// A sound: its clip, the name of its category and its own volume.
    /// </summary>
    public class AudioItem : ScriptableObject {
        public AudioClip clip;
        public string category;
        public float volume = 1.0f;
    }
}
