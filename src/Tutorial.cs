using UnityEngine;

/// <summary>
/// Runs while the player's tutorial is not complete, showing its hint on the objects it names.
/// </summary>
public class Tutorial : MonoBehaviour {
	[SerializeField]
	private GameObject hint = null;

	private bool active;
	private bool onObjective;
	private Transform focus;

	private void Start() {
		if (!MainCharacter.Instance.IsTutorialComplete) {
			Activate();
		}
	}

	private void Update() {
		if (!active) {
			return;
		}
		// Kept on the hint each frame: the hint's own Start points it at the character.
		if (focus != null) {
			hint.GetComponent<StayOnObject>().SetFocusPoint(focus);
		}
		OnActiveUpdate();
		SpawnerIsland objective = GetSpecialObjectiveIsland();
		bool landed = objective != null && objective.instance.IsOnThisIsland();
		if (landed && !onObjective) {
			OnObjectiveIslandLanded();
		}
		onObjective = landed;
	}

	protected virtual void Activate() {
		active = true;
	}

	protected virtual void OnActiveUpdate() {
	}

	protected virtual SpawnerIsland GetSpecialObjectiveIsland() {
		return null;
	}

	protected virtual void OnObjectiveIslandLanded() {
	}

	protected void ShowCurrentTutorial() {
		hint.SetActive(true);
	}

	protected void SetFocusPoint(Transform focus) {
		this.focus = focus;
		hint.GetComponent<StayOnObject>().SetFocusPoint(focus);
	}

	/// <summary>
	/// The player acts: the hint steps aside.
	/// </summary>
	protected void OnActionStarted() {
		hint.SetActive(false);
	}

	protected void OnActionFinished() {
		active = false;
		hint.SetActive(false);
		MainCharacter.Instance.IsTutorialComplete = true;
	}
}
