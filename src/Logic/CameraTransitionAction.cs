using UnityEngine;

using Inspector;
using Cameraman;

namespace Logic
{
	/// <summary>
	/// Asks the main camera to perform a transition using the specified context.
	/// </summary>
	[AdvancedInspector]
	[Descriptor("Camera Transition")]
	[AddComponentMenu("")]
	public class CameraTransitionAction : LogicAction
	{
		[SerializeField]
		[Inspect]
		[DisplayAsParent]
		private CameraTransitionContext context;
		
		/// <summary>
		/// Always resolves immediately; the camera transition runs on its own after being
		/// requested.
		/// </summary>
		public override bool Play()
		{
			// Without a main camera or a CameraBehaviour on it, the transition is skipped rather
			// than failing.
			if (Camera.main == null) return true;
			CameraBehaviour behaviour = Camera.main.GetComponent<CameraBehaviour>();
			if (behaviour == null) return true;
			context.Transition(behaviour);
			
			return true;
		}
		
		public override void Copy() {
			context.Copy();
		}
	}
}
