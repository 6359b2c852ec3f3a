using UnityEngine;

/// <summary>
/// A part of the level; it knows its respawn and watch islands.
/// </summary>
public class ModuleData : MonoBehaviour
{
	private SpawnerIsland respawnIsland;
	private SpawnerIsland watchIsland;

	public void SetRespawnIsland(SpawnerIsland island)
	{
		respawnIsland = island;
	}

	public Island GetRespawnIsland()
	{
		return respawnIsland.instance;
	}

	public bool HasRespawnIsland()
	{
		return respawnIsland != null;
	}

	public void SetWatchIsland(SpawnerIsland island)
	{
		watchIsland = island;
	}

	public Island GetWatchIsland()
	{
		return watchIsland.instance;
	}
}
