using UnityEngine;

/// <summary>
/// Here, for particles using spriteRenderers instead of litParticles.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class Particle2D : MonoBehaviour {
	#region Methods
	private void Start() {
		// Puts the particles on the "Modal" sorting layer so they render with sprites on that
		// layer; the layer must exist.
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerID = SortingLayer.NameToID("Modal");
		}
	#endregion
	}
