/*
 * Becomes true once the target EventRouter reports a mouse-up-as-button after the condition was
 * enabled. Enable resets the flag and subscribes, Disable unsubscribes, and Play returns the flag.
 */
using UnityEngine;

using Inspector;
using Events;

namespace Logic
{
	/// <summary>
	/// Verify if a game object has been clicked.
	/// </summary>
	[Descriptor("Clicked Condition")]
	[AddComponentMenu("")]
	public class ClickedCondition : LogicCondition
	{
		[Inspect]
		[SerializeField]
		private EventRouter target;
		
		private bool clicked = false;
		
		public override void Enable() {
			base.Enable();
			clicked = false;
			if (target != null)
				target.MouseUpAsButton += Click;
		}
		public override void Disable() {
			base.Disable();
			if (target != null)
				target.MouseUpAsButton -= Click;
		}
		
		public override bool Play() {
			// Without a target the condition never resolves.
			if (target == null)
				return false;
			return clicked;
		}
		
		private void Click(object sender) {
			clicked = true;
		}
	}
}
