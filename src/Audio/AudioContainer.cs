/*
 * A scene component holds an inspector-editable serialized map from AudioTag keys to
 * AudioItemReference values, which wrap AudioItem through UWeakReference.
 */
using Inspector;
using UnityEngine;

namespace Audio {
    public class AudioContainer : MonoBehaviour {
        [SerializeField]
        public AudioDictionnary AllAudio;

        /// <summary>
        /// The concrete subclass of the generic dictionary is what lets Unity serialize the field.
        /// </summary>
        [System.Serializable]
        public class AudioDictionnary: UDictionary<AudioTag, AudioItemReference> {}
    }

    [System.Serializable]
    public class AudioItemReference: UWeakReference<AudioItem> { }
}
