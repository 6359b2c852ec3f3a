using UnityEngine;

/// <summary>
/// Holds the level's camera and drags it sideways with the pointer unless BlockDrag is set.
/// Instance is the camera of the level last loaded; nothing makes one outside a level.
/// </summary>
public class CameraManager : MonoBehaviour {
    private static CameraManager instance;

    public Camera mainCamera;
    public float dragSpeed = 0.01f;
    public bool BlockDrag;

    private Vector3 lastPointer;

    public static CameraManager Instance {
        get { return instance; }
    }

    private void Awake() {
        instance = this;
    }

    private void Update() {
        if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && !this.BlockDrag) {
            this.mainCamera.transform.position -= new Vector3((Input.mousePosition - this.lastPointer).x * this.dragSpeed, 0, 0);
        }
        this.lastPointer = Input.mousePosition;
    }
}
