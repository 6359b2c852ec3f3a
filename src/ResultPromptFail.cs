using UI;

/// <summary>
/// Shown when the run ends without an exit; continuing saves currency and items and goes home
/// through the loading screen.
/// </summary>
public class ResultPromptFail : View
{
    public virtual void OnContinue()
    {
        Manager<ScoreManager>.Instance.SaveCurrency();
        Manager<InventoryManager>.Instance.SaveItems();
        UIManager.CloseView(this);
        LoadingScreen.TransitionTo(MenuManager.mainScene, typeof(HomeScreen));
    }

    public override void Back()
    {
        OnContinue();
    }
}
