using UI;

/// <summary>
/// Shown when the run ends without an exit; continuing goes home through the loading screen.
/// </summary>
public class ResultPromptFail : View {
    public virtual void OnContinue() {
        UIManager.CloseView(this);
        LoadingScreen.TransitionTo(MenuManager.mainScene, typeof(HomeScreen));
    }

    public override void Back() {
        this.OnContinue();
    }
}
