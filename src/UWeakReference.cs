using System;
using UnityEngine;

/// <summary>
/// An asset named by its Resources path, loaded on first use.
/// </summary>
[Serializable]
public class UWeakReference<T> where T : UnityEngine.Object {
    [SerializeField]
    private string path;

    [NonSerialized]
    private T asset;

    public T Value {
        get {
            if (this.asset == null && !string.IsNullOrEmpty(this.path)) {
                this.asset = Resources.Load<T>(this.path);
            }
            return this.asset;
        }
    }

    public static implicit operator T(UWeakReference<T> reference) {
        return reference == null ? null : reference.Value;
    }
}
