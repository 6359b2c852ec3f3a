/*
 * Plays an audio item through AudioManager, optionally at an offset point in the target's local
 * space and parented to the target, and reports whether the sound has resolved. Enable clears the
 * cached source so each activation starts one new sound. Play starts the sound on its first call
 * and then polls it. Disable can stop it.
 */
using UnityEngine;
using System;

using Inspector;
using Audio;

namespace Logic
{
	/// <summary>
	/// Play an Audio object as defined in the AudioLibrary.
	/// </summary>
	[Descriptor("Audio Action")]
	[AdvancedInspector]
	[AddComponentMenu("")]
	public class AudioAction : LogicAction
	{
		[Inspect]
		[SerializeField]
		[DontAllowSceneObject]
		private AudioItem audioItem;
		[SerializeField]
		[Inspect("HasTarget")]
		private Vector3 offset = Vector3.zero;
		[Inspect]
		[SerializeField]
		private LogicReference target;
		[SerializeField]
		[Inspect("HasTarget")]
		private bool parentToTarget = false;
		[SerializeField]
		[Inspect]
		private bool resolveOnStart = false;
		[Inspect]
		[SerializeField]
		private bool stopOnResolve = false;
		
		private AudioObject source;
		
		/// <summary>
		/// Named by the Inspect attributes on offset and parentToTarget, so those fields show only
		/// while target resolves to a live GameObject.
		/// </summary>
		private bool HasTarget() {
			GameObject gameTarget = target;
			if ((gameTarget == null) || (!gameTarget))
				return false;
			return true;
		}
		public override void Enable() {
			source = null;
			base.Enable();
		}
		
		public override bool Play() {
			if (audioItem == null)
				return true;
			
			if (source == null) {
				GameObject gameTarget = target;
				
				if (gameTarget != null) {
					if (parentToTarget)
						source = AudioManager.Play(audioItem, gameTarget.transform.TransformPoint(offset), gameTarget.transform);
					else
						source = AudioManager.Play(audioItem, gameTarget.transform.TransformPoint(offset));
				}
				else
					source = AudioManager.Play(audioItem);
				
				if (source == null)
					return true;
			}
			
			// Resolves at once when resolveOnStart is set; otherwise resolves only after the sound
			// stops playing.
			return resolveOnStart || (source != null && !source.IsPlaying);
		}
		public override void Disable() {
			if ((source != null) && (stopOnResolve))
				source.Stop();
		}
	}
}
