/*
 * Groups sounds under a named category with a shared volume and a prefab for spawned audio
 * objects. Setting Volume stores the value and re-applies it to each playing AudioObject in this
 * category, so running sounds follow the change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Inspector;

namespace Audio
{
	[Serializable, AdvancedInspector]
	public class AudioCategory
	{
		#region Inspect Variables

		[Inspect]
		public string name;
		
		[SerializeField]
		private float initialVolume;

		[Inspect, RangeValue(0f, 1f)]
		public float Volume
		{
			get { return volume; }
			set
			{
				volume = value;
				// Runs after the field is set, so playing objects refresh once the new value is in
				// place.
				ApplyVolumeChange();
			}
		}

		public float InitialVolume
		{
			get { return initialVolume; }
			set { initialVolume = value; }
		}

		[Inspect]
		public float VolumeTotal
		{
			get { return volume; }
		}

		[Help("AudioPrefabValid"), Inspect]
		public GameObject audioObjectPrefab;
		
		[SerializeField]
		private float volume = 1.0f;
		
		#endregion
		
		private List<AudioItem> audioItems = new List<AudioItem>();
		
		/// <summary>
		/// The inspector finds this method through the Help attribute on the prefab field. It
		/// returns null when no prefab is set or both components are present; otherwise it returns
		/// an error naming the first missing component.
		/// </summary>
		private HelpAttribute AudioPrefabValid()
		{
			if (audioObjectPrefab == null)
				return null;
			
			AudioObject ao = audioObjectPrefab.GetComponent<AudioObject>();
			if (ao == null) return new HelpAttribute(HelpType.Error, "The prefab needs an AudioObject.");
			
			AudioSource s = audioObjectPrefab.GetComponent<AudioSource>();
			if (s == null) return new HelpAttribute(HelpType.Error, "The prefab needs an AudioSource.");
			
			return null;
		}
		
		public List<AudioItem> AudioItems
		{
			get { return audioItems; }
		}
		
		internal void AnalyseAudioItems()
		{
			if(audioItems == null) {
				return;
			}
		}
		
		/// <summary>
		/// Scans in order and returns the first position where == matches. Returns -1 for an
		/// unknown item.
		/// </summary>
		internal int GetIndexOf(AudioItem audioItem)
		{
			if (audioItems == null)
				return -1;
			
			for (int i = 0; i < audioItems.Count; i++)
			{
				if (audioItem == audioItems[i])
					return i;
			}

			return -1;
		}

		void ApplyVolumeChange()
		{
			AudioObject[] audioObjects = AudioManager.GetPlayingAudioObjects();
			
			for (int i = 0; i < audioObjects.Length; i++)
			{
				// Compares category references, so a different category with the same name is left
				// unchanged.
				if(audioObjects[i].Category == this)
				{
					audioObjects[i].ApplyVolume();
				}
			}
		}
	}
}
