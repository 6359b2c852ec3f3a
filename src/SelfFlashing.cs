/*
 * Makes an island blink and then switch between solid and gone. Without flashOnLandingOnly,
 * AutoFlash waits a random start delay and then loops: after a random pause it blinks flashRepeat
 * times and sets the colliders to match. With flashOnLandingOnly, landing runs a single blink
 * sequence that ends with the island hidden and not colliding, and leaving stops it and restores
 * everything. A character on the island when it disappears dies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelfFlashing : MonoBehaviour
{
	protected SpriteRenderer spriteRenderer;
	protected Collider2D islandCollider;
	protected CircleCollider2D gravityZoneCollider;
	protected Collider2D landingZoneCollider;

	public float minStartDelay = 0.2f;
	public float maxStartDelay = 2.0f;
	public float minUpdateDelay = 1.0f;
	public float maxUpdateDelay = 3.0f;
	public float flashInterval = 0.1f;
	public Int32 flashRepeat = 3;
	public bool flashOnLandingOnly = false;

	Island island;

	List<SpriteRenderer> decorations;

	void Start()
	{
		island = GetComponent<SpawnerIsland>().instance.GetComponent<Island>();
		landingZoneCollider = island.landing.GetComponent<Collider2D>();
		spriteRenderer = island.GetComponent<SpriteRenderer>();
		islandCollider = island.GetComponent<Collider2D>();
		gravityZoneCollider = island.gravityZone.GetComponent<CircleCollider2D>();

		if (!flashOnLandingOnly)
		{
			StartCoroutine(AutoFlash());
		}
	}

	IEnumerator AutoFlash()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(minStartDelay, maxStartDelay));

		bool visible = true;

		while (true)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(minUpdateDelay, maxUpdateDelay));

			// Each pass briefly shows the opposite state and then returns to the current one,
			// flashRepeat times; with 3 repeats and a 0.1 s interval that is 0.6 s of blinking.
			// The first pass ends visible and solid, the next hidden and not colliding, and so on.
			for (int i = 0; i < flashRepeat; ++i)
			{
				SetVisible(!visible);
				yield return new WaitForSeconds(flashInterval);
				SetVisible(visible);
				yield return new WaitForSeconds(flashInterval);
			}

			if (!visible)
			{
				if (island.IsOnThisIsland())
				{
					island.SetOnThisIsland(false, false);
					MainCharacter.Instance.DieOnFlashingIsland(island);
				}
			}

			// The colliders follow the sprite state this pass ended on.
			islandCollider.enabled = visible;
			gravityZoneCollider.enabled = visible;
			landingZoneCollider.enabled = visible;

			visible = !visible;
		}
	}

	IEnumerator Flash()
	{
		bool visible = false;

		for (int i = 0; i < flashRepeat; ++i)
		{
			SetVisible(!visible);
			yield return new WaitForSeconds(flashInterval);
			SetVisible(visible);
			yield return new WaitForSeconds(flashInterval);
		}

		if (!visible)
		{
			if (island.IsOnThisIsland())
			{
				MainCharacter.Instance.DieOnFlashingIsland(island);
			}
		}

		islandCollider.enabled = visible;
		gravityZoneCollider.enabled = visible;
		landingZoneCollider.enabled = visible;

		visible = !visible;
	}

	void SetVisible(bool state)
	{
		spriteRenderer.enabled = state;
		
		// Decorations are optional; without SetDecorations only the island sprite toggles.
		if (decorations == null) { return; }

		for (int i = 0; i < decorations.Count; ++i)
		{
			decorations[i].enabled = state;
		}
	}

	void Respawn()
	{
		spriteRenderer.enabled = true;
		islandCollider.enabled = true;
		gravityZoneCollider.enabled = true;
		landingZoneCollider.enabled = true;
	}

	public void SetOnThisIsland(bool state)
	{
		if (flashOnLandingOnly)
		{
			if (state)
			{
				// The coroutine is started by name so that StopCoroutine("Flash") can halt it when
				// the character leaves.
				StartCoroutine("Flash");
			}
			else
			{
				StopCoroutine("Flash");
				Respawn();
			}
		}
	}

    public void SetDecorations(System.Collections.Generic.List<SpriteRenderer> deco)
    {
        decorations = deco;
    }
}
