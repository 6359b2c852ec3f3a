/*
 * Fades an island away and back using iTween. FadeIn lowers the alpha to 0 and then disables the
 * sprite and all three colliders, while FadeOut re-enables them and raises the alpha to 1. Without
 * fadeOnLandingOnly the two alternate forever with the configured delays between them. With it,
 * SetOnThisIsland(true) makes the island vanish and SetOnThisIsland(false) brings it back. A
 * character standing on the island when it vanishes dies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelfFading : MonoBehaviour
{
	protected SpriteRenderer spriteRenderer;
	protected Collider2D islandCollider;
	protected CircleCollider2D gravityZoneCollider;
	protected Collider2D landingZoneCollider;

	public float fadeInTime = 2.0f;
	public float fadeOutTime = 1.0f;

	public float delayBetweenInAndOut = 0;
	public float delayForLoop = 0;

	public iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;

	public bool fadeOnLandingOnly = false;

	Island island;

	System.Collections.Generic.List<SpriteRenderer> decorations;

	void Start()
	{
		// Requires a SpawnerIsland on this object whose spawned instance carries the Island; all
		// the renderers and colliders come from that instance.
		island = GetComponent<SpawnerIsland>().instance.GetComponent<Island>();
		landingZoneCollider = island.landing.GetComponent<Collider2D>();
		spriteRenderer = island.GetComponent<SpriteRenderer>();
		islandCollider = island.GetComponent<Collider2D>();
		gravityZoneCollider = island.gravityZone.GetComponent<CircleCollider2D>();

		if (!fadeOnLandingOnly)
		{
			FadeIn();
		}
	}

	void FadeIn()
	{
		// Stops any running tween on this object so that a fade-out and a fade-in never fight over
		// the alpha.
		iTween.Stop(this.gameObject);
		// Starting from the current alpha rather than a fixed value lets an interrupted fade carry
		// on smoothly, for example from 0.4 down to 0.
		iTween.ValueTo(gameObject,
			       iTween.Hash(
				"time", fadeInTime,
				"from", spriteRenderer.color.a,
				"to", 0,
				"easeType", easeType,
				"onupdatetarget", gameObject,
				"onupdate", "OnUpdate",
				"oncompletetarget", gameObject,
				"oncomplete", "OnCompleteFadeIn"
			));
	}

	void FadeOut()
	{
		// The colliders come back before the fade starts, so the island is solid again while it is
		// still faint.
		spriteRenderer.enabled = true;
		islandCollider.enabled = true;
		gravityZoneCollider.enabled = true;
		landingZoneCollider.enabled = true;

		iTween.Stop(this.gameObject);
		iTween.ValueTo(gameObject,
			       iTween.Hash(
				"time", fadeOutTime,
				"from", spriteRenderer.color.a,
				"to", 1,
				"easeType", easeType,
				"onupdatetarget", gameObject,
				"onupdate", "OnUpdate",
				"oncompletetarget", gameObject,
				"oncomplete", "OnCompleteFadeOut"
			));
	}

	void OnCompleteFadeIn()
	{
		if (island.IsOnThisIsland())
		{
			MainCharacter.Instance.DieOnFlashingIsland(island);
		}

		// The island stops colliding only once its alpha reaches 0; until then it can still be
		// landed on.
		spriteRenderer.enabled = false;
		islandCollider.enabled = false;
		gravityZoneCollider.enabled = false;
		landingZoneCollider.enabled = false;

		if (!fadeOnLandingOnly)
		{
			StartCoroutine(WaitAndFadeOut());
		}
	}

	void OnCompleteFadeOut()
	{
		if (!fadeOnLandingOnly)
		{
			StartCoroutine(Loop());
		}
	}

	System.Collections.IEnumerator WaitAndFadeOut()
	{
		yield return new WaitForSeconds(delayBetweenInAndOut);
		FadeOut();
	}

	System.Collections.IEnumerator Loop()
	{
		yield return new WaitForSeconds(delayForLoop);
		FadeIn();
	}

	/// <summary>
	/// Receives each tweened alpha and applies it to the island sprite and to any decorations set
	/// through SetDecorations.
	/// </summary>
	void OnUpdate(float value)
	{
	    if (decorations != null)
	    {
	        for (int i = 0; i < decorations.Count; ++i)
	        {
    	        Color color = decorations[i].color;
	            color.a = value;
	            decorations[i].color = color;
	        }
	    }
        
        Color islandColor = spriteRenderer.color;
        islandColor.a = value;
        spriteRenderer.color = islandColor;
    }

	void Respawn()
	{
		iTween.Stop(this.gameObject);
		FadeOut();
	}

	public void SetOnThisIsland(bool state)
	{
		if (fadeOnLandingOnly)
		{
			if (state)
			{
				FadeIn();
			}
			else
			{
				Respawn();
			}
		}
	}

    public void SetDecorations(System.Collections.Generic.List<SpriteRenderer> deco)
    {
        decorations = deco;
    }
}
