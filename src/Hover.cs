/*
 * Blocks the character's jump input while the pointer is over this element, so clicking it does
 * not also jump. If the pointer leaves with the mouse held, the block stays until Update sees the
 * button released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Hover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    [HideInInspector]
    public bool onHover = false;
    public void OnPointerEnter(PointerEventData eventData) {
        if (CharacterInput.Instance != null) {
            CharacterInput.Instance.BlockJumpInput(true);
        }
        onHover = true;
    }

    public void OnPointerExit(PointerEventData eventData) {
        if (!Input.GetMouseButton(0)) {
            onHover = false;
            if (CharacterInput.Instance != null) {
                CharacterInput.Instance.BlockJumpInput(false);
            }
        }
    }

          private void Update() {
            if (onHover && Input.GetMouseButtonUp(0)) {
                onHover = false;
                if (CharacterInput.Instance != null) {
                    CharacterInput.Instance.BlockJumpInput(false);
                }
            }
       }
    }
