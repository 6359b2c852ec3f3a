/*
 * Turns its gravity zone into a black-hole zone whose pull strength, full-attraction flag and
 * radius are copied from the parent spawner at Start, and kills the character when it touches this
 * object's own trigger.
 */
using UnityEngine;

public class BlackHole : MonoBehaviour
{
	public GravityZone gravityZone;

	protected CircleCollider2D gravityZoneCollider;

	private SpawnerBlackHole spawner;

	void Start()
	{
		gravityZoneCollider = gravityZone.GetComponent<CircleCollider2D>();
		gravityZone.isBlackHole = true;
		if (transform.parent != null)
		{
			spawner = transform.parent.GetComponent<SpawnerBlackHole>();
			if (spawner != null)
			{
				gravityZone.fullyAttractPlayer = spawner.fullyAttractPlayer;
				gravityZone.attractionForce = spawner.attractionForce;
				gravityZoneCollider.radius = spawner.gravityRadius;
			}
			else
			{
				Debug.LogError(gameObject.name + ": Cannot be used without Spawner!", gameObject);
			}
		}
		else
		{
			Debug.LogError(gameObject.name + ": Cannot be used without Spawner!", gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		// Any collider on the Character layer that enters this trigger kills the character at
		// once.
		if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
		{
			MainCharacter.Instance.Die(true);
		}
	}
}
