/*
 * A base pickup. A character entering the trigger calls the overridable Collect, which hides the
 * sprite, disables the collider, plays the collect effect and notifies the parent spawner. The
 * object destroys itself when the effect's animation ends.
 */
using System;
using UnityEngine;

public class Collectable : MonoBehaviour
{
	public SpriteSheetAnimator CollectFX;

	protected SpriteRenderer image;

	void Awake()
	{
		image = GetComponent<SpriteRenderer>();	
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (MainCharacter.Instance.EndingLevel()) { return; }

		if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
		{
			Collect();
		}
	}

	public virtual void Collect()
	{
		// Disabling the collider first stops a second trigger from collecting it again while the
		// effect plays.
		GetComponent<Collider2D>().enabled = false;
		image.sprite = null;

		Audio.AudioManager.Play(AudioTag.SFX_CollectGeneric);

		StartCollectFX();

		if (transform.parent != null)
		{
			Spawner spawner = transform.parent.GetComponent<Spawner>();
			if (spawner != null)
			{
				spawner.DisableFromModule();
			}
		}
	}

	protected void StartCollectFX()
	{
		CollectFX.gameObject.SetActive(true);
		CollectFX.ChangeTexture("Collect", OnCollectCompleted);
	}

	private void OnCollectCompleted(String animationName)
	{
		Destroy(gameObject);	
	}
}
