/*
 * Starts or stops the assigned particle system, its children included through the true argument,
 * and resolves at once. With no system assigned it simply resolves.
 */
using UnityEngine;

using Inspector;

namespace Logic
{
	/// <summary>
	/// Start/Stop particle system emission.
	/// </summary>
	[AdvancedInspector]
	[Descriptor("Particle Play")]
	[AddComponentMenu("")]
	public class ParticlePlayAction : LogicAction
	{
		[SerializeField]
		[Inspect]
		private ParticleSystem system;
		[SerializeField]
		[Inspect]
		private bool play;

		public override bool Play() {
			if (system != null) {
				if (play)
					system.Play(true);
				else
					system.Stop(true);
			}
			return true;
		}
	}
}
