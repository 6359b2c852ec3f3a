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
            this.Activate();
        }
    }

    private void Update() {
        if (!this.active) {
            return;
        }
        // Kept on the hint each frame: the hint's own Start points it at the character.
        if (this.focus != null) {
            this.hint.GetComponent<StayOnObject>().SetFocusPoint(this.focus);
        }
        this.OnActiveUpdate();
        SpawnerIsland objective = this.GetSpecialObjectiveIsland();
        bool landed = objective != null && objective.instance.IsOnThisIsland();
        if (landed && !this.onObjective) {
            this.OnObjectiveIslandLanded();
        }
        this.onObjective = landed;
    }

    protected virtual void Activate() {
        this.active = true;
    }

    protected virtual void OnActiveUpdate() {
    }

    protected virtual SpawnerIsland GetSpecialObjectiveIsland() {
        return null;
    }

    protected virtual void OnObjectiveIslandLanded() {
    }

    protected void ShowCurrentTutorial() {
        this.hint.SetActive(true);
    }

    protected void SetFocusPoint(Transform focus) {
        this.focus = focus;
        this.hint.GetComponent<StayOnObject>().SetFocusPoint(focus);
    }

    /// <summary>
    /// The player acts: the hint steps aside.
    /// </summary>
    protected void OnActionStarted() {
        this.hint.SetActive(false);
    }

    protected void OnActionFinished() {
        this.active = false;
        this.hint.SetActive(false);
        MainCharacter.Instance.IsTutorialComplete = true;
    }
}
