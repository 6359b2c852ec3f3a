/*
 * Accepting closes any loading screens, records the agreement flag and opens the story screen or
 * the home screen based on the saved story flag; Back quits the application.
 */
using UI;

public class AgreementPrompt : View
{
    public const string AGREEMENT_KEY = "AGREEMENT_KEY";

    public void Accept()
    {
        UI.UIManager.CloseAllViewOfType<LoadingScreen>();
        // A missing story key counts the same as false, so a new profile goes to the story screen.
        if (!Preference.ActiveProfile.HasKey(StoryScreen.STORY_SAVE) || !Preference.ActiveProfile.GetValue<bool>(StoryScreen.STORY_SAVE))
        {
            UI.UIManager.ShowView<StoryScreen>(UI.ViewLayers.Main);
        }
        else
        {
            UI.UIManager.ShowView<HomeScreen>(UI.ViewLayers.Main);
        }
        Preference.ActiveProfile.SetValue(AGREEMENT_KEY, true);
    }

    public override void Back()
    {
        base.Back();
        UnityEngine.Application.Quit();
    }
}
