/*
 * Spawns a copy of the template at the offset point in the target's local space, using the
 * target's rotation. It optionally parents the copy to the target and resolves in one call.
 * Nothing is spawned unless both a template and a target are present.
 */
using UnityEngine;
using System;

using Inspector;

namespace Logic
{
	/// <summary>
	/// Instantiate a prefab, containing a ParticleSystem, and sets it parent of the target of this action.
	/// </summary>
	[AdvancedInspector]
	[Descriptor("Particle Spawn")]
	[AddComponentMenu("")]
	public class ParticleSpawnAction : LogicAction
	{
		[Inspect]
		[SerializeField]
		private GameObject template;
		[Inspect]
		[SerializeField]
		private LogicReference target;
		[Inspect]
		[SerializeField]
		private Vector3 offset;
		[Inspect]
		[SerializeField]
		private bool parentToTarget = true;
		[SerializeField]
		[Inspect]
		private bool selfDestroy = true;
		
		public override bool Play() {
			if (template == null)
				return true;
			
			GameObject gameTarget = target;
			if (gameTarget == null)
				return true;
			
			GameObject fxGameObject = UnityEngine.Object.Instantiate(template, gameTarget.transform.TransformPoint(offset), gameTarget.transform.rotation);
			
			if (parentToTarget)
				fxGameObject.transform.parent = gameTarget.transform;
			
			// A SelfDestructFX is added only when selfDestroy is set and the copy does not already
			// carry one, so no second one is added.
			SelfDestructFX fxInstance = fxGameObject.GetComponent<SelfDestructFX>();
			if ((fxInstance == null) && (selfDestroy))
				fxGameObject.AddComponent<SelfDestructFX>();
			return true;
		}
	}
}
