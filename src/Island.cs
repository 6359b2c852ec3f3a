using UnityEngine;

/// <summary>
/// An island the character lands on; it tells the fading or flashing behaviour on its spawner.
/// </summary>
public class Island : MonoBehaviour {
    public SpawnerIsland islandSpawner;
    public GameObject landing;
    public GravityZone gravityZone;

    private bool onThisIsland;

    public bool IsOnThisIsland() {
        return this.onThisIsland;
    }

    public virtual void SetOnThisIsland(bool state, bool notifySpawner) {
        this.onThisIsland = state;
        if (notifySpawner && this.islandSpawner != null) {
            SelfFading fading = this.islandSpawner.GetComponent<SelfFading>();
            if (fading != null) {
                fading.SetOnThisIsland(state);
            }
            SelfFlashing flashing = this.islandSpawner.GetComponent<SelfFlashing>();
            if (flashing != null) {
                flashing.SetOnThisIsland(state);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Character")) {
            this.SetOnThisIsland(true, true);
        }
    }

    private void OnCollisionExit2D(Collision2D coll) {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Character")) {
            this.SetOnThisIsland(false, true);
        }
    }
}
