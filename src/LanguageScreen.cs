/*
 * Language picker: language is assigned from outside, SetLanguage makes it the current
 * localization language and tracks OmnitureKey, and Back returns to MenuScreen.
 */
using I2.Loc;
using UI;

public class LanguageScreen : View
{
    public string language { get; set; }
    public string OmnitureKey;

    public void SetLanguage()
    {
        LocalizationManager.CurrentLanguage = language;
        ADBMobileController.TrackLanguage(OmnitureKey);
    }

    public override void Back()
    {
        base.Back();
        UIManager.ShowView(typeof(MenuScreen), ViewLayers.Main);
    }
}
