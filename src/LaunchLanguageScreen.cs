/*
 * First-launch language picker: Start seeds language with the current localization language, so
 * confirming without a choice keeps it. SetLanguage applies and tracks the choice, then shows the
 * GDPR view.
 */
using I2.Loc;
using UI;

public class LaunchLanguageScreen : View
{
    public string language { get; set; }
    public string OmnitureKey;

    public void SetLanguage()
    {
        LocalizationManager.CurrentLanguage = language;
        ADBMobileController.TrackLanguage(OmnitureKey);
        UIManager.ShowView<GDPR>(ViewLayers.Main);
    }

    void Start()
    {
        base.Start();
        language = LocalizationManager.CurrentLanguage;
    }
}
