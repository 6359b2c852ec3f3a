using UnityEngine;

/// <summary>
/// Landing on it makes it its module's respawn island.
/// </summary>
public class IslandCheckpoint : Island
{
	public Transform starterPoint;

	public override void SetOnThisIsland(bool state, bool notifySpawner)
	{
		base.SetOnThisIsland(state, notifySpawner);
		if (state && RespawnManager.Instance != null)
		{
			RespawnManager.Instance.SetRespawnIsland(GetComponentInParent<ModuleData>(), this);
		}
	}
}
