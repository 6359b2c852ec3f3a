/*
 * Moves an object along a given direction once DestroyAfter starts it, and after the given delay
 * destroys it as soon as its sprite's bounds leave the main camera's view. DestroyAfter must run
 * first: it caches the SpriteRenderer, stores the direction and starts the timer coroutine before
 * Update does anything.
 */
using System.Collections;
using UnityEngine;

public class DestroyAfterSeconds : MonoBehaviour {
    SpriteRenderer spriteRenderer;
    bool           visible;
    bool           isFront;
    Vector3        direction;
    bool           activated;
    bool           shouldDestroy;

    void Update() {
        if (this.activated) {
            // Speed is a quarter of dir's length per second in local space, so dir (4,0,0) moves 1
            // unit per second.
            this.transform.Translate(direction * Time.deltaTime * 0.25f);

            if (this.shouldDestroy) {
                // Only checked after the delay, so an object still on screen keeps drifting until
                // it leaves the view.
                this.visible = GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(Camera.main), this.spriteRenderer.bounds);
                if (!this.visible)
                    Destroy(this.gameObject);
            }
        }
    }

    public void DestroyAfter(float seconds, bool front, Vector3 dir) {
        this.isFront     = front;
        this.direction   = dir;
        this.spriteRenderer = this.GetComponent<SpriteRenderer>();
        this.StartCoroutine(this.DestroyAsync(seconds));
        this.activated = true;
    }

    IEnumerator DestroyAsync(float seconds) {
        yield return new WaitForSeconds(seconds);
        this.shouldDestroy = true;
    }
}
