/*
 * A scene singleton that remembers which module and island the character respawns on and which one
 * it watches. Each setter also records the island on its module and clears the last transition,
 * and Reset clears everything.
 */
using UnityEngine;

public class RespawnManager : MonoBehaviour
{
	private static RespawnManager instance;

	private ModuleData respawnModule;
	private ModuleData watchModule;

	private TransitionPoint lastTransition;

	public static RespawnManager Instance
	{
		get
		{
			if (instance == null)
			{
				// The instance is found lazily by a scene search on first access, and it is null
				// if no instance exists in the scene.
				instance = (RespawnManager)FindObjectOfType(typeof(RespawnManager));
			}
			return instance;
		}
	}

	public void SetRespawnIsland(ModuleData module, Island island)
	{
		respawnModule = module;
		respawnModule.SetRespawnIsland(island.islandSpawner);
		lastTransition = null;
	}

	public void SetWatchIsland(ModuleData module, Island island)
	{
		watchModule = module;
		watchModule.SetWatchIsland(island.islandSpawner);
		lastTransition = null;
	}

	public Transform CurrentRespawnPoint()
	{
		// This needs a respawn module to be set, and the cast requires the respawn island to be an
		// IslandCheckpoint.
		return ((IslandCheckpoint)respawnModule.GetRespawnIsland()).starterPoint;
	}

	public Transform CurrentWatchPoint()
	{
		return ((IslandCheckpoint)watchModule.GetWatchIsland()).starterPoint;
	}

	public bool CanRespawn()
	{
		if (respawnModule == null)
		{
			return false;
		}

		return respawnModule.HasRespawnIsland();
	}

	public ModuleData CurrentRespawnModule()
	{
		return respawnModule;
	}

	public ModuleData CurrentWatchModule()
	{
		return watchModule;
	}

	public TransitionPoint GetLastTransition()
	{
		return lastTransition;
	}

	public void Reset()
	{
		respawnModule = null;
		watchModule = null;
		lastTransition = null;
	}
}
