/*
 * Launches the character off a trampoline. On contact it freezes the character and plays a
 * charging animation, and when that animation ends it applies an impulse along the reflected
 * approach direction. The zone's own collider stays off during the launch and comes back one
 * second later, so the character cannot retrigger it straight away.
 */
using System.Collections;
using UnityEngine;

public class BouncingZone : MonoBehaviour
{
	// Public
	[HideInInspector]
	public float impulsionForce;
	public float inSFXLength;

	// Private
	private SpriteSheetAnimator characterAnim;
    private Rigidbody2D characterRigidbody;
	private Vector2 bounceDirection;

	void Start()
	{
        characterRigidbody = MainCharacter.Instance.GetComponent<Rigidbody2D>();
		characterAnim = MainCharacter.Instance.GetComponent<SpriteSheetAnimator>();

		if (transform.parent != null)
		{
			SpawnerTrampoline spawner = transform.parent.GetComponent<SpawnerTrampoline>();
			if (spawner != null)
			{
				impulsionForce = spawner.impulsionForce;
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

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
		{
			// The direction from the character's centre to the contact point, mirrored across the
			// contact normal; hitting a flat pad straight down gives (0,-1), and with normal (0,1)
			// it reflects to (0,1).
			bounceDirection = Vector2.Reflect((coll.contacts[0].point - (Vector2)MainCharacter.Instance.transform.position).normalized, coll.contacts[0].normal);
			// Global gravity is zeroed and the body made kinematic so the character holds still
			// while charging.
			Physics2D.gravity = Vector2.zero;
			coll.rigidbody.isKinematic = true;
			PlaySFX();
			coll.transform.up = transform.up;

			Bounce();
		}
	}

	void Bounce()
	{
		GetComponent<Collider2D>().enabled = false;
		MainCharacter.Instance.Bouncing = true;
		characterAnim.ChangeTexture("Charging", OnBounceReady);
	}

	void OnBounceReady(string animationName)
	{
		characterAnim.ChangeTexture("Jump");
		characterRigidbody.isKinematic = false;
		characterRigidbody.AddForce(bounceDirection * impulsionForce, ForceMode2D.Impulse);
		MainCharacter.Instance.DeactivateCurrentGravity();
        StartCoroutine(ReEnable());
	}

    IEnumerator ReEnable()
    {
        yield return new WaitForSeconds(1.0f);
        GetComponent<Collider2D>().enabled = true;
    }

    public void PlaySFX()
	{
		Invoke("PlayOutSFX", inSFXLength);
	}

	void PlayOutSFX()
	{
	}
}
