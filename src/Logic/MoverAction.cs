/*
 * Moves and rotates a target at a constant rate over motionTime seconds, adding each frame's share
 * of translation and rotation per Play call. It resolves when the time is used up, and Enable
 * resets the timer.
 */
using UnityEngine;

using Inspector;

namespace Logic
{
	/// <summary>
	/// Transforms a GameObject's transform using the specified vectors.
	/// </summary>
	[AdvancedInspector]
	[Descriptor("Mover")]
	[AddComponentMenu("")]
	public class MoverAction : LogicAction
	{
		[Inspect]
		[SerializeField]
		private LogicReference target;
		[Inspect]
		[SerializeField]
		private Vector3 translation;
		[Inspect]
		[SerializeField]
		private Vector3 rotation;
		[Inspect]
		[SerializeField]
		private float motionTime;
		
		private float timer;
		
		public override void Enable() {
			timer = 0f;
		}

		public override bool Play() {
			GameObject gameTarget = target;
			
			if (gameTarget == null)
				return true;
			
			
			timer += Time.deltaTime;
			if (timer >= motionTime) {
				// On the last frame only the part before motionTime is applied. With motionTime 1,
				// timer at 0.9 and a 0.2 s frame, timer becomes 1.1 and remaining is 0.1, so the
				// total move equals translation exactly.
				float remaining = Time.deltaTime - (timer - motionTime);
				if (translation != Vector3.zero)
					gameTarget.transform.position += (translation/motionTime) * remaining;
				if (rotation != Vector3.zero)
					gameTarget.transform.eulerAngles += (rotation/motionTime) * remaining;

				return true;
			}
			else {
				if (translation != Vector3.zero)
					gameTarget.transform.position += (translation/motionTime)*Time.deltaTime;
				if (rotation != Vector3.zero)
					gameTarget.transform.eulerAngles += (rotation/motionTime) * Time.deltaTime;
				
				return false;
			}
		}
	}
}
