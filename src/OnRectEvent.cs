/*
 * Polls device orientation on every frame and raises OnOrientationChange when it differs from the
 * previous frame's reading. Any size change of this RectTransform cancels pending jump input on
 * CharacterInput. Awake stores the latest instance in a static field.
 */
using UnityEngine;

public class OnRectEvent : MonoBehaviour {

	public GenericEventHandler OnOrientationChange;
    static OnRectEvent         instance;
    public static OnRectEvent  Instance{
        get{
            return instance;
        }
    }

    DeviceOrientation lastOrientation;

    void Awake() {
        instance = this;
    }

    void Update() {
		if (this.HasOrientationChanged() && OnOrientationChange != null) {
			OnOrientationChange();
		}
    }

    bool HasOrientationChanged() {
        // lastOrientation starts at the enum's default value, so the first frame can report a
        // change.
        bool changed    = Input.deviceOrientation != this.lastOrientation;
        this.lastOrientation = Input.deviceOrientation;
        return changed;
    }

    void OnRectTransformDimensionsChange() {
        if (CharacterInput.Instance != null) {
            CharacterInput.Instance.CancelJumpInput();
        }
    }
}
