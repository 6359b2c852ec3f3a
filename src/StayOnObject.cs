/*
 * Keeps a UI RectTransform over a target. In 3D mode it projects a world Transform through the
 * main camera into canvas coordinates; in 2D mode it mirrors another RectTransform's anchored
 * position; in both, the serialized offset is added. Start caches the canvas rect, its own rect
 * and the camera, and uses the main character as the default target. SetFocusPoint and
 * SetFocusPoint2D switch between the modes.
 */
using UnityEngine;

public class StayOnObject : MonoBehaviour {
    private Transform     focusPoint;
    private RectTransform focusPoint2D;

    private           Camera        cameraUI;
    [SerializeField]
    private           Vector2       offset;
    private           RectTransform canvasRect;
    private           RectTransform tutoRect;
    private           bool          is3D = true;

    void Start() {
        this.canvasRect = UI.UIManager.Canvas.transform as RectTransform;
        this.tutoRect   = this.GetComponent<RectTransform>();

        if (MainCharacter.Instance != null) {
            this.focusPoint = MainCharacter.Instance.transform;
        }

        if (CameraManager.Instance) {
            this.cameraUI = CameraManager.Instance.mainCamera;
        }
    }

    void Update() {
        if (this.transform == null) {
            return;
        }

        if (this.focusPoint == null) {
            // Setup is retried each frame until a 3D target exists, for example a main character
            // that spawns later; this also runs in 2D mode, where focusPoint stays null.
            this.Start();
        }

        if (this.is3D && this.focusPoint != null) {
            Vector2 viewportPosition       = CameraManager.Instance.mainCamera.WorldToViewportPoint(this.focusPoint.position);
            // Maps viewport 0..1 to canvas units measured from the canvas centre; viewport (0.75,
            // 0.5) on an 800x600 canvas gives (200, 0).
            Vector2 proportionalPosition   = new Vector2(viewportPosition.x * this.canvasRect.sizeDelta.x - this.canvasRect.sizeDelta.x * 0.5f, viewportPosition.y * this.canvasRect.sizeDelta.y - this.canvasRect.sizeDelta.y * 0.5f);

            if (this.tutoRect != null) {
                this.tutoRect.anchoredPosition = proportionalPosition + this.offset;
            }
        }
        else if (this.tutoRect != null && this.focusPoint2D != null) {
            // The 2D target's anchored position is negated, so a target at (50,-20) with offset
            // (0,10) places this at (-50,30).
            this.tutoRect.anchoredPosition = -this.focusPoint2D.anchoredPosition + this.offset;
        }
    }

    public void SetFocusPoint(Transform focus) {
        this.is3D        = true;
        this.focusPoint = focus;
    }

    public void SetFocusPoint2D(RectTransform focus) {
        this.is3D             = false;
        this.focusPoint2D = focus;
    }

    public void SetOffset(Vector2 offset) {
        this.offset = offset;
    }

    public void SetAnchors(Vector4 anchors) {
        // The Vector4 packs anchorMin as x,y and anchorMax as z,w; tutoRect is set in Start, so
        // calling this before Start runs throws.
        this.tutoRect.anchorMin = new Vector2(anchors.x, anchors.y);
        this.tutoRect.anchorMax = new Vector2(anchors.z, anchors.w);
    }
}
