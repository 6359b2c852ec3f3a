/*
 * Fills a UI panel from one UAchievement. Setting the Achievement property stores it and redraws
 * at once, and RefreshDisplay can be called again when progress changes. Title, description and
 * goal come from the achievement itself, while the current count and fill fraction are read from
 * the AchievementManager singleton.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Displays the state of an <see cref="UAchievement"/>.
/// </summary>
public class AchievementDisplay : MonoBehaviour {
	#region Fields
	private UAchievement achievement;

	[SerializeField]
	private GameObject checkWrapper = null;
	[SerializeField]
	private GameObject progressionWrapper = null;

	[SerializeField]
	private Image progressionFiller = null;
	[SerializeField]
	private Image frame = null;
	[SerializeField]
	private RawImage icon = null;
	[SerializeField]
	private SpriteReference completedFrame = null;
	[SerializeField]
	private SpriteReference progressionFrame = null;

	[SerializeField]
	private TextMeshProUGUI name = null;
	[SerializeField]
	private TextMeshProUGUI description = null;
	[SerializeField]
	private TextMeshProUGUI progression = null;
	#endregion

	#region Properties
	public UAchievement Achievement {
		get => achievement;
		// Each assignment redraws immediately, so callers need no separate refresh call.
		set {
			achievement = value;
			RefreshDisplay();
		}
	}
	#endregion

	#region Methods
	public void RefreshDisplay() {
		name.text = achievement.Title;
		// Right-to-left languages get right alignment and others left; the same rule is applied to
		// all three labels.
		name.alignment = LocalizationManager.IsRight2Left ? TextAlignmentOptions.Right : TextAlignmentOptions.Left;
		description.text = achievement.Description;
		description.alignment = LocalizationManager.IsRight2Left ? TextAlignmentOptions.Right : TextAlignmentOptions.Left;
		// Reads as current over goal, e.g. 3 of a goal of 10 gives "3/10".
		progression.text = Manager<AchievementManager>.Instance.GetCurrentGoalCount(achievement) + "/" + achievement.Goal.count;
		progression.alignment = LocalizationManager.IsRight2Left ? TextAlignmentOptions.Right : TextAlignmentOptions.Left;

		// Description
		description.color = achievement.Completed ? Color.white : Color.black;

		// Frame
		frame.overrideSprite = achievement.Completed ? completedFrame : progressionFrame;

		// Picture
		icon.texture = achievement.Icon;

		// Check
		checkWrapper.SetActive(achievement.Completed);
		// Exactly one of the two wrappers is active: the check when completed, the progress bar
		// otherwise.
		progressionWrapper.SetActive(!achievement.Completed);
		progressionFiller.fillAmount = Manager<AchievementManager>.Instance.GetProgressionPercentage(achievement);
	}
	#endregion
}
