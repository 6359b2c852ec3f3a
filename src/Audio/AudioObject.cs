/*
 * Wraps one AudioSource made from a category prefab. AudioManager calls Play once, right after
 * instantiating it; Play records item and category, registers the object in the shared list, sets
 * clip and loop, applies volume and starts playback. In the first Update where the source is not
 * playing, the object destroys itself, and OnDestroy takes it out of the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Audio {
    /// <summary>
    /// A playing sound, made from its category's prefab; it removes itself when it ends.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class AudioObject : MonoBehaviour {
        /// <summary>
        /// Read by AudioManager.GetPlayingAudioObjects; entries are added only in Play and removed
        /// only in OnDestroy.
        /// </summary>
        internal static readonly List<AudioObject> all = new List<AudioObject>();

        private AudioItem item;

        public AudioCategory Category { get; private set; }

        public bool IsPlaying {
            get { return this.GetComponent<AudioSource>().isPlaying; }
        }

        internal void Play(AudioItem item, AudioCategory category, bool loop) {
            this.item     = item;
            this.Category = category;
            all.Add(this);
            AudioSource source = this.GetComponent<AudioSource>();
            source.clip = item.clip;
            source.loop = loop;
            // Volume is set before playback starts, so a game sound begun while locked is silent
            // from the start.
            this.ApplyVolume();
            source.Play();
        }

        /// <summary>
        /// The item's volume times its category's; silent while game sounds are locked.
        /// </summary>
        public void ApplyVolume() {
            // Needs Play to have run, since item and Category are unset until then. Example: item
            // volume 0.5 and category volume 0.8 give 0.4.
            bool locked = this.Category.name == AudioManager.GAME_CATEGORY && Manager<AudioManager>.Instance.GameSoundsLocked;
            this.GetComponent<AudioSource>().volume = locked ? 0 : this.item.volume * this.Category.Volume;
        }

        public void Stop() {
            this.GetComponent<AudioSource>().Stop();
            Destroy(this.gameObject);
        }

        private void Update() {
            if (!this.IsPlaying) {
                Destroy(this.gameObject);
            }
        }

        private void OnDestroy() {
            all.Remove(this);
        }
    }
}
