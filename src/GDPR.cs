/*
 * Agreement screen where a toggle gates the Continue button, and its state is saved under
 * "HasSeenAgreement". Continue runs a loading transition that shows PreStoryScreen, waits for it
 * to exist and for the loading fill to reach full, then closes the loading screen and opens the
 * story or home screen.
 */
using UnityEngine.UI;
using UI;
using System.Collections;

public class GDPR : View
{
    public Toggle Accepted;
    public Button Continue;

    private void Awake()
    {
        bool accepted = Preference.ActiveProfile.GetValue<bool>("HasSeenAgreement");

        Accepted.onValueChanged.AddListener(OnAccepted);
        // The listener is added first, so if this assignment changes the toggle's value,
        // OnAccepted runs and writes the same value back.
        Accepted.isOn = accepted;
        Continue.interactable = accepted;
    }

    public void OnAccepted(bool accepted)
    {
        Preference.ActiveProfile.SetValue("HasSeenAgreement", accepted);
        Continue.interactable = accepted;
    }
    public void OnContinue()
    {
        LoadingScreen.ManualTransition(LoadToHomeScreen(), true);
    }

    private IEnumerator LoadToHomeScreen()
    {
        UIManager.ShowView<PreStoryScreen>(ViewLayers.Main);
        // The loading bar goes to half once the view is requested and to full after PreStoryScreen
        // exists.
        LoadingScreen.Percentage = 0.5f;
        while (UIManager.GetInstance(typeof(PreStoryScreen)) == null)
        {
            yield return null;
        }
        LoadingScreen.Percentage = 1;
        // Waits for the displayed fill to catch up to the target before closing the loading
        // screen.
        while (LoadingScreen.Instance.CurrentLoadingFill < 1)
        {
            yield return null;
        }
        UIManager.CloseAllViewOfType<LoadingScreen>();
        if (!Preference.ActiveProfile.HasKey(StoryScreen.STORY_SAVE) || !Preference.ActiveProfile.GetValue<bool>(StoryScreen.STORY_SAVE))
        {
            UIManager.ShowView<StoryScreen>(ViewLayers.Main);
        }
        else
        {
            UIManager.ShowView<HomeScreen>(ViewLayers.Main);
        }
    }
}
