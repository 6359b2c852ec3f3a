using UI;

/// <summary>
/// The menu: the leaderboard, the languages, the credits and the how-to; back goes home.
/// </summary>
public class MenuScreen : View {
    public void OnLeaderboardClick() {
        UIManager.ShowView<LeaderboardScreen>(ViewLayers.Main);
    }

    public void OnLanguageClick() {
        UIManager.ShowView<LanguageScreen>(ViewLayers.Main);
    }

    public void OnCreditsClick() {
        UIManager.ShowView<CreditsPrompt>(ViewLayers.Prompt);
    }

    public void OnHowToClick() {
        UIManager.ShowView<HowToPrompt>(ViewLayers.Prompt);
    }

    public override void Back() {
        UIManager.ShowView<HomeScreen>(ViewLayers.Main);
    }
}
