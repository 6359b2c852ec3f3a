/*
 * Button that swaps between two sprites on press and release, blocks the character's jump input
 * while hovered, and loads a scene when released over it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Click : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

	[HideInInspector]
	public bool onHover = false;
	/// <summary>
	/// Fetched in Start, so an Image must be on this object before any press or release.
	/// </summary>
	Image image;
	public Sprite spriteOn;
	public Sprite spriteOff;

	/// <summary>
	/// True only while the pointer is really over the button; onHover can stay true after leaving
	/// while the mouse is held.
	/// </summary>
	private bool realHover = false;

	public bool loadLevelOnClick = true;
	public string levelToLoad = "01-Game";

	void Start() {
		image = GetComponent<Image>();
	}

	void Update() {
		// A release ends a hover that OnPointerExit left pending, re-enabling jumping.
		if (onHover && Input.GetMouseButtonUp(0)) {
			onHover = false;
			if (CharacterInput.Instance != null) {
				CharacterInput.Instance.BlockJumpInput(false);
			}
		}
	}

	public void OnPointerEnter(PointerEventData eventData) {
		onHover = true;
		realHover = true;
		if (CharacterInput.Instance != null) {
			CharacterInput.Instance.BlockJumpInput(true);
		}
	}

	public void OnPointerExit(PointerEventData eventData) {
		if (!Input.GetMouseButton(0)) {
			onHover = false;
			if (CharacterInput.Instance != null) {
				CharacterInput.Instance.BlockJumpInput(false);
			}
		}
		realHover = false;
	}

	public void OnPointerDown(PointerEventData eventData) {
		image.sprite = spriteOn;
	}

	public void OnPointerUp(PointerEventData eventData) {
		image.sprite = spriteOff;

		// Releasing after leaving the button only restores spriteOff and loads nothing.
		if (realHover && loadLevelOnClick) {
			SceneManager.LoadScene(levelToLoad);
		}
	}
}
