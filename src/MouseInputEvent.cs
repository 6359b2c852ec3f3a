/*
 * Forwards Unity's mouse enter, over and exit callbacks for this object's required collider to
 * assignable delegates, and calls each delegate only when it is set.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class MouseInputEvent : MonoBehaviour {
    public GenericEventHandler OnEnter;
    public GenericEventHandler OnOver;
    public GenericEventHandler OnExit;

    public void OnMouseEnter() {
        if (this.OnEnter != null) {
            this.OnEnter();
        }
    }

    /// <summary>
    /// Unity calls this on every frame while the pointer stays over the collider.
    /// </summary>
    public void OnMouseOver() {
        if (this.OnOver != null) {
            this.OnOver();
        }
    }

    public void OnMouseExit() {
        if (this.OnExit != null) {
            this.OnExit();
        }
    }
}
