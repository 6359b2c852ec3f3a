using UnityEngine;

/// <summary>
/// Pulls the character towards its centre while it is inside, until it jumps away; one that fully
/// attracts it leaves it no other way to go.
/// </summary>
[RequireComponent(typeof(CircleCollider2D))]
public class GravityZone : MonoBehaviour
{
	public bool isBlackHole;
	public bool fullyAttractPlayer;
	public float attractionForce = 5.0f;

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
		{
			MainCharacter.Instance.currentGravity = this;
		}
	}

	private void Update()
	{
		MainCharacter character = MainCharacter.Instance;
		if (character == null || character.currentGravity != this)
		{
			return;
		}
		Vector2 pull = (transform.position - character.transform.position).normalized * attractionForce;
		Rigidbody2D body = character.GetComponent<Rigidbody2D>();
		if (fullyAttractPlayer)
		{
			body.velocity = pull;
		}
		else
		{
			body.AddForce(pull * Time.deltaTime);
		}
	}
}
