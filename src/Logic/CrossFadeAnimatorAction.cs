using UnityEngine;
using System;

using Inspector;

namespace Logic
{
	/// <summary>
	/// Start cross fading from an Animator.
	/// </summary>
	[AdvancedInspector]
	[AddComponentMenu("")]
	[Descriptor("Cross Fade Animator")]
	public class CrossFadeAnimatorAction : LogicAction
	{
		[Inspect]
		[SerializeField]
		private LogicReference target;
		[SerializeField]
		[Inspect]
		private string stateName;
		[SerializeField]
		[Inspect]
		private float crossTime = 0.5f;
		[Inspect]
		[SerializeField]
		private bool resolveOnStart;
		
		private bool playing;
		private Animator animator;
		
		/// <summary>
		/// The Animator is looked up once per enable; with no target it keeps whatever was found
		/// before.
		/// </summary>
		public override void Enable() {
			playing = false;
			GameObject gameTarget = target;
			if (gameTarget == null)
				return;
			animator = gameTarget.GetComponent<Animator>();
		}
		
		public override bool Play() {
			if ((animator == null) || (String.IsNullOrEmpty(stateName)))
				return true;
			
			// CrossFade is issued once; the transition begins at the animator's next update, so
			// later calls poll it.
			if (!playing) {
				animator.CrossFade(stateName, crossTime);
				playing = true;
				return resolveOnStart;
			}
			
			// Resolves once the animator is no longer heading into the named state, e.g. after the
			// cross fade has finished.
			return resolveOnStart || !animator.GetNextAnimatorStateInfo(0).IsName(stateName);
		}
	}
}
