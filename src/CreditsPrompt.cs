/*
 * Each time the view is enabled, fills the details text from a localized string with
 * "[AppVersion]" replaced by the app version; Back closes it.
 */
using TMPro;
using UI;
using UnityEngine;


public class CreditsPrompt : View
{
	[SerializeField]
	private TextMeshProUGUI detailsText;
	[SerializeField]
	private I2.Loc.LocalizedString detailsTextID;

	void OnEnable()
	{
        string appVersion = Application.version;
        detailsText.text = detailsTextID.ToString().Replace("[AppVersion]", appVersion);
    }

	public override void Back()
	{
		base.Back();
		UIManager.CloseView(this);
	}
}
