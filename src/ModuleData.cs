using UnityEngine;

/// <summary>
/// A part of the level; it knows its respawn and watch islands.
/// </summary>
public class ModuleData : MonoBehaviour {
    private SpawnerIsland respawnIsland;
    private SpawnerIsland watchIsland;

    public void SetRespawnIsland(SpawnerIsland island) {
        this.respawnIsland = island;
    }

    public Island GetRespawnIsland() {
        return this.respawnIsland.instance;
    }

    public bool HasRespawnIsland() {
        return this.respawnIsland != null;
    }

    public void SetWatchIsland(SpawnerIsland island) {
        this.watchIsland = island;
    }

    public Island GetWatchIsland() {
        return this.watchIsland.instance;
    }
}
