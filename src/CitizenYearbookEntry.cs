/*
 * Draws one citizen's yearbook card from a CitizenDefinition: picture, lock icon, localized name
 * term and an encounter counter. It redraws on Start and whenever Citizen is assigned.
 */
using Inspector;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yearbook entry for a person. Shows personal information and how many time they have been encountered.
/// </summary>
public class CitizenYearbookEntry : MonoBehaviour {
	#region Constants
	/// <summary>
	/// Encounters needed for the gold picture; also the cap and denominator of the counter text.
	/// </summary>
	private const int NB_UNLOCK_FOR_GOLD_FRAME = 3;
	#endregion

	#region Fields
	[SerializeField]
	[Inspect]
	private CitizenDefinition citizen = null;

	[SerializeField]
	private RawImage picture = null;
	[SerializeField]
	private GameObject lockIcon = null;
	[SerializeField]
	private TextMeshProUGUI countText = null;
	[SerializeField]
	private Localize nameText = null;
	#endregion

	#region Properties
	public CitizenDefinition Citizen {
		get => citizen;
		set {
			citizen = value;

			RefreshDisplay();
		}
	}
	#endregion

	#region Methods
	private void Start() {
		RefreshDisplay();
	}

	public void RefreshDisplay() {
		bool unlocked = citizen.unlocked;

		// Locked citizens show a silhouette; unlocked ones show the gold picture from three
		// encounters on, the plain picture before that.
		if (unlocked) {
			if (citizen.nbTimesUnlocked >= NB_UNLOCK_FOR_GOLD_FRAME) {
				picture.texture = citizen.PictureGold;
			} else {
				picture.texture = citizen.Picture;
			}
		} else {
			picture.texture = citizen.Silhouette;
		}

		lockIcon.SetActive(!unlocked);

		nameText.Term = citizen.localisedName.mTerm;

		// Clamping keeps the counter in 0..3, so five encounters read "3/3".
		countText.SetText(Mathf.Clamp(citizen.nbTimesUnlocked, 0, NB_UNLOCK_FOR_GOLD_FRAME) + "/" + NB_UNLOCK_FOR_GOLD_FRAME);
	}
	#endregion
}
