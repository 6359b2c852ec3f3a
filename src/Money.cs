/*
 * A pickup that takes its cash amount from its parent spawner. Once a magnet activates it, it
 * waits 0.75 seconds and then slides toward the character every frame.
 */
using UnityEngine;

public class Money : Collectable
{
	[HideInInspector]
	public float magnetSpeed = 2.0f;
	[HideInInspector]
	public int amount = 100;
	[HideInInspector]
	public int gatchaAmout = 1;

	private bool attractedByMagnet = false;
	private float distanceRatio = 0;

	void Start()
	{
		if (transform.parent != null)
		{
			SpawnerMoney spawner = transform.parent.GetComponent<SpawnerMoney>();
			if (spawner != null)
			{
				amount = spawner.amount;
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

	void Update()
	{
		if (attractedByMagnet)
		{
			// Each frame the ratio grows by 0.1 and is clamped to 1, so the coin closes 10%, then
			// 20%, of the remaining gap, and after ten frames it lands on the character.
			distanceRatio += 0.1f;
			distanceRatio = Mathf.Clamp01(distanceRatio);
			transform.position = Vector3.Lerp(transform.position, MainCharacter.Instance.transform.position, distanceRatio);
		}	
	}

	public void ActivateMagnet()
	{
		StartCoroutine(AttractIn(0.75f));
	}

	System.Collections.IEnumerator AttractIn(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		attractedByMagnet = true;
	}
}
