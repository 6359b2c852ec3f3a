using UI;

/// <summary>
/// The story, told the first time; finishing it stores that it was seen and shows home.
/// </summary>
public class StoryScreen : View
{
    public const string STORY_SAVE = "STORY_SAVE";

    public void OnStoryFinished()
    {
        Preference.ActiveProfile.SetValue(STORY_SAVE, true);
        UIManager.ShowView<HomeScreen>(ViewLayers.Main);
    }
}
