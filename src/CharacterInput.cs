/*
 * A jump fires on release only when the press began unblocked and no block or CancelJumpInput came
 * before the release. Instance is the last CharacterInput awakened.
 */
using UnityEngine;

/// <summary>
/// Turns the release of a tap into the character's jump, unless jumps or all input are blocked.
/// </summary>
public class CharacterInput : MonoBehaviour {
    private static CharacterInput instance;

    private bool jumpBlocked;
    private bool allBlocked;
    private bool pressed;

    public static CharacterInput Instance {
        get { return instance; }
    }

    private void Awake() {
        instance = this;
    }

    public void BlockJumpInput(bool block) {
        this.jumpBlocked = block;
    }

    public void CancelJumpInput() {
        this.pressed = false;
    }

    public void SetBlockAllInput(bool block) {
        this.allBlocked = block;
    }

    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            // A press made while blocked clears pressed, so its release does not jump even if the
            // block was lifted meanwhile.
            this.pressed = !this.jumpBlocked && !this.allBlocked;
        } else if (Input.GetMouseButtonUp(0) && this.pressed) {
            this.pressed = false;
            // Blocks are checked again at release, since they may have been set while the button
            // was held.
            if (!this.jumpBlocked && !this.allBlocked && MainCharacter.Instance != null) {
                MainCharacter.Instance.Jump();
            }
        }
    }
}
