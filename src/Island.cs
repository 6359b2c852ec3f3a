/*
 * Collisions with objects on the Character layer set the on-island flag and pass it to any
 * SelfFading or SelfFlashing component on the spawner. With notifySpawner false the flag changes
 * without telling the spawner, as MainCharacter.DieOnFlashingIsland uses it.
 */
using UnityEngine;

/// <summary>
/// An island the character lands on; it tells the fading or flashing behaviour on its spawner.
/// </summary>
public class Island : MonoBehaviour
{
	public SpawnerIsland islandSpawner;
	public GameObject landing;
	public GravityZone gravityZone;

	private bool onThisIsland;

	public bool IsOnThisIsland()
	{
		return onThisIsland;
	}

	public virtual void SetOnThisIsland(bool state, bool notifySpawner)
	{
		onThisIsland = state;
		if (notifySpawner && islandSpawner != null)
		{
			SelfFading fading = islandSpawner.GetComponent<SelfFading>();
			if (fading != null)
			{
				fading.SetOnThisIsland(state);
			}
			SelfFlashing flashing = islandSpawner.GetComponent<SelfFlashing>();
			if (flashing != null)
			{
				flashing.SetOnThisIsland(state);
			}
		}
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		// NameToLayer gives -1 when no Character layer exists, which matches no object's layer, so
		// nothing sets the flag.
		if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
		{
			SetOnThisIsland(true, true);
		}
	}

	private void OnCollisionExit2D(Collision2D coll)
	{
		if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
		{
			SetOnThisIsland(false, true);
		}
	}
}
