/*
 * Removes its own game object during Awake, as soon as it loads.
 */
using UnityEngine;

public class DestroyOnLoad : MonoBehaviour {
    void Awake() {
        Destroy(this.gameObject);
    }
}
