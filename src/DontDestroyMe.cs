/*
 * Keeps its game object alive across scene loads from Awake onward.
 */
using UnityEngine;

public class DontDestroyME : MonoBehaviour {
    void Awake() {
        DontDestroyOnLoad(this.gameObject);
    }
}
