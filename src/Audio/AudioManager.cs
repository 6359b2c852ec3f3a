/*
 * Plays a sound by instantiating its category's prefab at a position, optionally parenting it, and
 * handing the AudioObject the item, category and loop flag; that object then sets its own volume
 * and removes itself when done. Tag lookups go through the AudioContainer on this object. An
 * unknown tag, an item whose category name matches none, or a missing clip gives null without
 * playing anything. Each lock or unlock reapplies volume to every playing object, which reads the
 * lock state back through GameSoundsLocked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Audio {
    /// <summary>
    /// Plays sounds by tag through its AudioContainer, each in its category.
    /// </summary>
    [RequireComponent(typeof(AudioContainer), typeof(AudioListener))]
    public class AudioManager : Manager<AudioManager> {
        public const string GAME_CATEGORY = "Game";

        [SerializeField]
        private List<AudioCategory> categories = new List<AudioCategory>();

        /// <summary>
        /// A set of keys: locking twice with one key needs one unlock, while each distinct key
        /// needs its own.
        /// </summary>
        private readonly HashSet<string> gameSoundLocks = new HashSet<string>();

        public bool GameSoundsLocked {
            get { return this.gameSoundLocks.Count > 0; }
        }

        public static AudioObject Play(AudioTag tag, bool loop = false) {
            AudioItemReference reference;
            // An unknown tag leaves reference null, and Play then returns null.
            Instance.GetComponent<AudioContainer>().AllAudio.TryGetValue(tag, out reference);
            return Play(reference, Vector3.zero, null, loop);
        }

        public static AudioObject Play(AudioItem item) {
            return Play(item, Vector3.zero);
        }

        public static AudioObject Play(AudioItem item, Vector3 position) {
            return Play(item, position, null);
        }

        public static AudioObject Play(AudioItem item, Vector3 position, Transform parent, bool loop = false) {
            AudioCategory category = item == null ? null : Instance.categories.FirstOrDefault(c => c.name == item.category);
            if (category == null || item.clip == null) {
                return null;
            }
            AudioObject audioObject = Instantiate(category.audioObjectPrefab, position, Quaternion.identity).GetComponent<AudioObject>();
            // worldPositionStays is true, so the sound keeps the given world position under its
            // parent; a null parent leaves it at the scene root.
            audioObject.transform.SetParent(parent, true);
            audioObject.Play(item, category, loop);
            return audioObject;
        }

        public static AudioObject[] GetPlayingAudioObjects() {
            // Unity's overloaded null check skips objects already destroyed but not yet removed
            // from the list.
            return AudioObject.all.Where(a => a != null && a.IsPlaying).ToArray();
        }

        /// <summary>
        /// While any key is held the game category is silent; it comes back with the last unlock.
        /// </summary>
        public void LockGameSounds(string key) {
            this.gameSoundLocks.Add(key);
            this.ApplyVolumes();
        }

        public void UnlockGameSounds(string key) {
            this.gameSoundLocks.Remove(key);
            this.ApplyVolumes();
        }

        private void ApplyVolumes() {
            // Objects created later get the current lock state from their own Play call.
            foreach (AudioObject audioObject in GetPlayingAudioObjects()) {
                audioObject.ApplyVolume();
            }
        }
    }
}
