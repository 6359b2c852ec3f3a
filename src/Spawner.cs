using UnityEngine;

/// <summary>
/// Puts its prefab in its module as its child when it wakes.
/// </summary>
public class Spawner : MonoBehaviour
{
	public GameObject prefab;

	protected GameObject spawned;

	/// <summary>
	/// Whether its object has gone from its module.
	/// </summary>
	public bool Disabled { get; private set; }

	protected virtual void Awake()
	{
		if (prefab != null)
		{
			spawned = Instantiate(prefab, transform);
		}
	}

	public virtual void DisableFromModule()
	{
		Disabled = true;
	}
}

public class SpawnerMoney : Spawner
{
	public int amount = 100;
}

public class SpawnerBlackHole : Spawner
{
	public bool fullyAttractPlayer;
	public float attractionForce = 5.0f;
	public float gravityRadius = 3.0f;
}

public class SpawnerTrampoline : Spawner
{
	public float impulsionForce = 10.0f;
}

public class SpawnerIsland : Spawner
{
	public Island instance;

	protected override void Awake()
	{
		base.Awake();
		instance = spawned.GetComponent<Island>();
		instance.islandSpawner = this;
	}
}

/// <summary>
/// Spawns the citizen that the CitizenManager picks; none once every citizen has spawned.
/// </summary>
public class SpawnerCitizen : Spawner
{
	private ECitizen citizen;

	protected override void Awake()
	{
		citizen = Manager<CitizenManager>.Instance.GetAndSpawnRandomCitizen();
		if (citizen != ECitizen.NONE)
		{
			prefab = Manager<CitizenManager>.Instance.GetCitizen(citizen).prefab;
			base.Awake();
		}
	}

	public bool HasCitizen()
	{
		return citizen != ECitizen.NONE;
	}

	/// <summary>
	/// The 1-based HUD slot of its citizen.
	/// </summary>
	public int GetCitizenID()
	{
		return (int)citizen;
	}

	public override void DisableFromModule()
	{
		base.DisableFromModule();
		Manager<CitizenManager>.Instance.CollectCitizen(citizen);
	}
}
