using UnityEngine;

/// <summary>
/// Holds the game's camera and drags it sideways with the pointer unless BlockDrag is set.
/// </summary>
public class CameraManager : Manager<CameraManager> {
    public Camera mainCamera;
    public float dragSpeed = 0.01f;
    public bool BlockDrag;

    private Vector3 lastPointer;

    private void Update() {
        if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && !this.BlockDrag) {
            this.mainCamera.transform.position -= new Vector3((Input.mousePosition - this.lastPointer).x * this.dragSpeed, 0, 0);
        }
        this.lastPointer = Input.mousePosition;
    }
}
