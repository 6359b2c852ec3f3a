using UnityEngine;

/// <summary>
/// Singleton base of the managers. Instance is the live one, else one made from the prefab
/// Managers/&lt;T&gt; when it exists, else a new object with T; one it makes is kept across scene
/// loads.
/// </summary>
public class Manager<T> : MonoBehaviour where T : Manager<T> {
    private static T instance;

    public static T Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<T>();
                if (instance == null) {
                    GameObject prefab = Resources.Load<GameObject>("Managers/" + typeof(T).Name);
                    instance = prefab != null ? Instantiate(prefab).GetComponent<T>() : new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }
}
