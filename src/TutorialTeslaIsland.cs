/*
 * Step machine for the tesla island tutorial. Activate finds the island under its spawner, records
 * this object's position and starts at PRESS_TESLA. While the mouse is not held, each active
 * update advances when the current step's condition holds, and landing on the objective island
 * during JUMP_OUT_TESLA finishes the tutorial.
 */
using UnityEngine;

public class TutorialTeslaIsland : Tutorial {
	private enum EStep {
		MOVE_ISLAND,
		PRESS_TESLA,
		JUMP_IN_TESLA,
		JUMP_OUT_TESLA
	}

	#region Fields
	[SerializeField]
	private SpawnerIsland teslaSpawnerIsland = null;

	private IslandTesla teslaIsland = null;
	private EStep step;

	/// <summary>
	/// Compared with the current position to detect that the island moved during MOVE_ISLAND.
	/// </summary>
	private Vector3 initialPosition = Vector3.zero;
	#endregion

	protected override void Activate() {
		base.Activate();

		teslaIsland = teslaSpawnerIsland.GetComponentInChildren<IslandTesla>();

		initialPosition = transform.position;

		SetStep(EStep.PRESS_TESLA);
	}

	protected override void OnActiveUpdate() {
		// A fresh press reports the action started; steps advance only on frames with the button
		// up.
		if (Input.GetMouseButtonDown(0)) {
			OnActionStarted();
		} else if (!Input.GetMouseButton(0)) {
			if (step == EStep.MOVE_ISLAND && initialPosition != transform.position) {
				SetStep(EStep.PRESS_TESLA);
			} else if (step == EStep.PRESS_TESLA && teslaIsland.IsSafe()) {
				SetStep(EStep.JUMP_IN_TESLA);
			} else if (step == EStep.JUMP_IN_TESLA && teslaIsland.IsOnThisIsland()) {
				SetStep(EStep.JUMP_OUT_TESLA);
			}
		}
	}

	protected override SpawnerIsland GetSpecialObjectiveIsland() {
		return teslaIsland.islandSpawner;
	}

	/// <summary>
	/// Only PRESS_TESLA shows the tutorial and sets the focus on the tesla island; the other steps
	/// just record the new step.
	/// </summary>
	private void SetStep(EStep newStep) {
		switch (newStep) {
			case EStep.MOVE_ISLAND:
				break;
			case EStep.PRESS_TESLA:
				ShowCurrentTutorial();
				SetFocusPoint(teslaIsland.transform);
				break;
			case EStep.JUMP_IN_TESLA:
				break;
			case EStep.JUMP_OUT_TESLA:
				break;
		}

		step = newStep;
	}

	protected override void OnObjectiveIslandLanded() {
		if (step == EStep.JUMP_OUT_TESLA) {
			OnActionFinished();
		}
	}
}
