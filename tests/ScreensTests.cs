/*
 * Drives the start flow through its real scenes and records the view sequence as it goes.
 * StartTestBase launches the main scene, fills every loaded scene with Program.BuildScene, and
 * logs each shown view plus the views left open whenever the loading screen closes. Its helpers
 * step frames until a condition holds or press the back key. ScreensTests then checks first and
 * later launches, the agreement, home, language and leaderboard screens, the loading transitions,
 * MenuManager's start screen per scene and the ads path, mostly by comparing those logs with the
 * expected order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using I2.Loc;
using App.Views;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Tests driven from the start's own scenes, built by example/Program.cs.
public abstract class StartTestBase : TestBase
{
    /// <summary>
    /// Names of views in the order UIManager showed them, repeats included.
    /// </summary>
    protected readonly List<string> shown = new List<string>();
    // The other views present each time the loading screen closed.
    protected readonly List<string> underLoading = new List<string>();
    /// <summary>
    /// When set, the game scene's LevelGenerator is deactivated on load, which keeps the loading
    /// screen up until a test reactivates it.
    /// </summary>
    protected bool holdLevel;

    protected void Launch(bool seen = false, bool storySeen = true)
    {
        // With seen set, the agreement is marked accepted and the story flag is stored, so the
        // launch skips the first-launch screens.
        if (seen)
        {
            Preference.Load();
            Preference.ActiveProfile.SetValue("HasSeenAgreement", true);
            Preference.ActiveProfile.SetValue(StoryScreen.STORY_SAVE, storySeen);
        }
        UIManager.OnShowedView += (view, info) => shown.Add(view.GetType().Name);
        UIManager.OnClosedView += (view, info) =>
        {
            if (view is LoadingScreen) underLoading.Add(string.Join(",", Views().Where(v => !(v is LoadingScreen)).Select(v => v.GetType().Name)));
        };
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // Every loaded scene gets its objects from Program.BuildScene, including scenes the
            // game itself loads later.
            Program.BuildScene(scene.name);
            if (holdLevel && scene.name == MenuManager.gameScene) LevelGenerator.Instance.gameObject.SetActive(false);
        };
        SceneManager.LoadScene(MenuManager.mainScene);
        // One frame lets the scene load and its objects start.
        Host.Frame();
    }

    // A later launch, from the splash through the loading bar to home.
    protected HomeScreen Home()
    {
        Launch(seen: true);
        RunUntil(() => shown.Contains("HomeScreen"));
        return Open<HomeScreen>();
    }

    // Home, then Start: the game scene with its HUD.
    protected void Play()
    {
        Home();
        NextRun();
        Host.Frame();
    }

    // Home's Start, to the next run's HUD.
    protected static void NextRun()
    {
        Open<HomeScreen>().StartGame();
        // Waits for the HUD and for the loading screen to close, so the run is playable.
        RunUntil(() => HUD.Instance != null && Open<LoadingScreen>() == null);
    }

    // The open fail prompt's continue, home.
    protected static void ContinueHome()
    {
        Open<ResultPromptFail>().OnContinue();
        RunUntil(() => Open<HomeScreen>() != null && Open<LoadingScreen>() == null, 3);
    }

    protected static void RunUntil(Func<bool> done, float seconds = 6)
    {
        // Steps frames of Host.FrameTime until done holds or the seconds run out; the final assert
        // fails the test if time ran out first.
        for (float t = 0; t < seconds && !done(); t += Host.FrameTime) Host.Frame();
        Assert.True(done());
    }

    /// <summary>
    /// The tests treat a null result as no such view being open.
    /// </summary>
    protected static T Open<T>() where T : View { return UIManager.GetInstance<T>(); }
    protected static IView[] Views() { return UIManager.GetInstances(typeof(View)); }

    // The back key, pressed then released.
    protected static void Back()
    {
        // Pressed and released on separate frames so the key-down is seen as a change of state.
        Host.SetKey(KeyCode.Escape, true); Host.Frame();
        Host.SetKey(KeyCode.Escape, false); Host.Frame();
    }

    // The open generic prompt's title term.
    protected static string PromptTitle()
    {
        // A frame first lets the prompt build; the Localize term is read rather than the shown
        // text, so the check holds in any language.
        Host.Frame();
        return Child(Open<GenericPrompt>(), "Title").GetComponent<Localize>().Term;
    }
}

// The screens: launch, agreement, home, language, leaderboard, loading and the managers behind them.
public class ScreensTests : StartTestBase
{
    [Fact]
    public void FirstLaunchGoesThroughLanguageAndGdprThenTheStoryToHome()
    {
        Launch();
        // 2.5 seconds takes the launch past the splash to the language screen.
        Host.Run(2.5f);
        var language = Open<LaunchLanguageScreen>();
        language.language = "French";
        language.SetLanguage();
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        Assert.Equal(new[] { "Launch:Language" }, ADBMobileController.Tracked);

        Host.Frame();
        var gdpr = Open<GDPR>();
        Assert.False(gdpr.Continue.interactable);
        gdpr.Accepted.isOn = true;
        Assert.True(gdpr.Continue.interactable);
        // Ticking the toggle alone stores the agreement, before Continue is pressed.
        Assert.True(Preference.ActiveProfile.GetValue<bool>("HasSeenAgreement"));
        gdpr.OnContinue();
        RunUntil(() => Open<StoryScreen>() != null, 3);
        // Only the pre-story screen was open when the loading screen closed.
        Assert.Equal(new[] { "PreStoryScreen" }, underLoading);

        Host.Frame();
        Open<StoryScreen>().OnStoryFinished();
        Host.Frame();
        Assert.True(Preference.ActiveProfile.GetValue<bool>(StoryScreen.STORY_SAVE));
        Assert.Equal(new[] { "SplashScreen", "LaunchLanguageScreen", "GDPR", "LoadingScreen", "PreStoryScreen", "StoryScreen", "HomeScreen" }, shown);

        // A later launch keeps the chosen language: home's quit prompt is in French.
        Host.Reset(dataPath);
        // The log is cleared so the later launch is checked on its own, while the reset above
        // keeps the saved data.
        shown.Clear();
        Home();
        Back();
        Host.Frame();
        // Back on home opens the quit prompt, whose title is checked as displayed French text.
        Assert.Equal("Quitter", Text(Open<GenericPrompt>(), "Title"));
    }

    [Theory]
    [InlineData(true, "HomeScreen")]
    [InlineData(false, "StoryScreen")]
    public void LaterLaunchesGoFromSplashThroughLoadingToHomeOrAnUnseenStory(bool storySeen, string last)
    {
        Launch(seen: true, storySeen: storySeen);
        // 4.5 seconds covers the splash and the loading bar in both cases.
        Host.Run(4.5f);
        Assert.Equal(new[] { "SplashScreen", "LoadingScreen", "PreStoryScreen", last }, shown);
        Assert.Equal(new[] { "PreStoryScreen" }, underLoading);
    }

    [Fact]
    public void AgreementAcceptGoesToTheStoryOrHomeAndStoresItAndBackQuits()
    {
        Launch();
        // Opens the loading screen by hand so Accept can be seen closing it.
        LoadingScreen.ManualTransition(null);
        UIManager.ShowView<AgreementPrompt>(ViewLayers.Prompt);
        Host.Frame();
        Open<AgreementPrompt>().Accept();
        Assert.Null(Open<LoadingScreen>());
        Assert.NotNull(Open<StoryScreen>());
        Assert.True(Preference.ActiveProfile.GetValue<bool>(AgreementPrompt.AGREEMENT_KEY));

        // With the story now seen, the same accept goes to home instead.
        Preference.ActiveProfile.SetValue(StoryScreen.STORY_SAVE, true);
        UIManager.ShowView<AgreementPrompt>(ViewLayers.Prompt);
        Open<AgreementPrompt>().Accept();
        Assert.NotNull(Open<HomeScreen>());

        Host.Frame();
        UIManager.ShowView<AgreementPrompt>(ViewLayers.Prompt);
        Host.Frame();
        Assert.False(Application.Quitted);
        // The back key on the agreement prompt quits the application.
        Back();
        Assert.True(Application.Quitted);
    }

    [Fact]
    public void HomePlaysMusicClosesPromptsAndShowsTheHudOnceTheLevelIsGenerated()
    {
        HomeScreen home = Home();
        // On arrival home, music plays but no UI sound yet.
        Assert.Contains(Audio.AudioManager.GetPlayingAudioObjects(), a => a.Category.name == "Music");
        Assert.DoesNotContain(Audio.AudioManager.GetPlayingAudioObjects(), a => a.Category.name == "UI");
        Host.Run(0.5f);
        // The buttons' appear sound, from the home animation's event.
        Assert.Contains(Audio.AudioManager.GetPlayingAudioObjects(), a => a.Category.name == "UI");
        Assert.True(Audio.AudioManager.Instance.GetComponent<AudioListener>().enabled);
        home.OnMenuClick();
        var menu = Open<MenuScreen>();
        menu.OnCreditsClick();
        menu.Back();
        Host.Frame();
        Assert.Null(Open<CreditsPrompt>());

        // Holding the level keeps the game scene ungenerated, so the HUD can't appear and the
        // loading screen stays up.
        holdLevel = true;
        Open<HomeScreen>().StartGame();
        Host.Run(3);
        Assert.Equal(MenuManager.gameScene, SceneManager.GetActiveScene().name);
        Assert.Null(HUD.Instance);
        Assert.NotNull(Open<LoadingScreen>());
        // Reactivating the generator lets the level finish, which closes the loading screen over
        // the HUD.
        LevelGenerator.Instance.gameObject.SetActive(true);
        RunUntil(() => Open<LoadingScreen>() == null, 3);
        Assert.Equal(new[] { "PreStoryScreen", "HUD" }, underLoading);
    }

    [Fact]
    public void HomePartnerLinkNeedsTheInternetAndBackAsksToQuit()
    {
        HomeScreen home = Home();
        home.OnTallaVexClicked();
        Assert.Equal("http://www.partner-channel.example/mobile/index.html", Application.OpenedURL);

        Host.SetReachability(NetworkReachability.NotReachable);
        // Clears the recorded URL so the null check shows that no link was opened while offline.
        Application.OpenURL(null);
        home.OnTallaVexClicked();
        Assert.Null(Application.OpenedURL);
        Assert.Equal("Prompts/InternetRequiredTitle", PromptTitle());
        UIManager.CloseAllViewOfType<GenericPrompt>();

        Back();
        Assert.Equal("Prompts/QuitGameTitle", PromptTitle());
        // The quit prompt popped again over the open one keeps its confirm.
        home.Back();
        Host.Frame();
        Open<GenericPrompt>().HandleConfirm();
        Assert.True(Application.Quitted);
    }

    [Fact]
    public void LanguageScreenAndPromptApplyAndTrackTheChoiceThenBackToTheMenu()
    {
        Home().OnMenuClick();
        Open<MenuScreen>().OnLanguageClick();
        Host.Frame();
        Open<LanguageScreen>().language = "Spanish";
        UIManager.ShowView<LanguagePrompt>(ViewLayers.Prompt);
        Host.Frame();
        Open<LanguagePrompt>().SetLanguage();
        Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
        Assert.Equal(new[] { "Menu:Language" }, ADBMobileController.Tracked);

        Back();
        Assert.Null(Open<LanguagePrompt>());
        Assert.NotNull(Open<LanguageScreen>());
        Back();
        Assert.NotNull(Open<MenuScreen>());
    }

    /// <summary>
    /// Reads the screen's private scoreObjects, the rows as drawn.
    /// </summary>
    static List<FrameLead> Rows() { return Get<List<FrameLead>>(Open<LeaderboardScreen>(), "scoreObjects"); }

    static void SetBestScore(int score)
    {
        // Writes the saved best and reloads, so ScoreManager reads it back.
        Preference.ActiveProfile.SetValue("SAVE_BEST_SCORE", score);
        Preference.Load();
    }

    [Fact]
    public void LeaderboardRedrawsForTheGameCenterScoreAndGoesBackToTheMenu()
    {
        Home().OnMenuClick();
        SetBestScore(650);
        // The reported 900 beats the saved 650, so the player's row shows 900, placed second and
        // only once.
        Social.SocialManager.ReportLeaderboardScore(900);
        Open<MenuScreen>().OnLeaderboardClick();
        Host.Frame();
        Assert.Equal("You", Rows()[1].Name);
        Assert.Equal(900, Rows()[1].Score);
        Assert.Single(Rows(), r => r.Name == "You");
        Back();
        Assert.NotNull(Open<MenuScreen>());
    }

    [Fact]
    public void LeaderboardPlacesTheBestScoreAtTheTopMiddleTieAndBottom()
    {
        Launch();
        Host.Frame();
        string[] names = { "Stevie", "Andre", "Rosaline", "Avery", "Tori", "Ashley", "Shelly", "Jarod", "Jeff" };
        int[] scores = { 20000, 800, 700, 600, 500, 400, 300, 200, 100 };
        // Each pair is a best score and the row it must land in: 650 falls between 700 and 600 at
        // row 3, a tie at 700 goes above the existing 700 at row 2, and 99 ends last at row 9.
        foreach (var (best, row) in new[] { (20000, 0), (650, 3), (700, 2), (99, 9) })
        {
            SetBestScore(best);
            UIManager.ShowView<LeaderboardScreen>();
            Host.Frame();
            // The expected rows are the fixed list with the player inserted at row and cut to ten,
            // so the lowest entry drops off unless the player is last; for example, row 9 keeps
            // all nine names and adds the player.
            Assert.Equal(names.Take(row).Append("You").Concat(names.Skip(row)).Take(10), Rows().Select(r => r.Name));
            Assert.Equal(scores.Take(row).Append(best).Concat(scores.Skip(row)).Take(10), Rows().Select(r => r.Score));
        }
    }

    [Fact]
    public void ScreenOnlyTransitionShowsTheScreenWithoutTheBarThenCloses()
    {
        Home();
        LoadingScreen.TransitionTo(typeof(MenuScreen));
        Host.Frame();
        // A transition to a screen alone hides the bar wrapper.
        Assert.False(Get<GameObject>(LoadingScreen.Instance, "loadingBarWrapper").activeSelf);
        RunUntil(() => Open<LoadingScreen>() == null, 1);
        Assert.Equal(new[] { "PreStoryScreen", "MenuScreen" }, underLoading);
        // The main scene stays active, since no scene was loaded.
        Assert.Equal(MenuManager.mainScene, SceneManager.GetActiveScene().name);
        // With no screen given, either transition ends on home.
        LoadingScreen.TransitionTo(null);
        RunUntil(() => Open<LoadingScreen>() == null && Open<HomeScreen>() != null, 1);
        LoadingScreen.TransitionTo(MenuManager.mainScene, null);
        RunUntil(() => Open<LoadingScreen>() == null && Open<HomeScreen>() != null, 3);
    }

    [Fact]
    public void LoadingBarFillsOnlyForwardToTheReportedProgress()
    {
        Launch();
        LoadingScreen.ManualTransition(null);
        Host.Run(0.05f);
        var bar = Get<UnityEngine.UI.Image>(LoadingScreen.Instance, "progression");
        LoadingScreen.Percentage = 0.6f;
        // The bar fills gradually, and the assert after it shows that it stops just past the
        // target.
        RunUntil(() => bar.fillAmount >= 0.6f, 2);
        float reached = bar.fillAmount;
        Assert.True(reached < 0.62f);
        // A lower reported value must leave the bar where it was.
        LoadingScreen.Percentage = 0.2f;
        Host.Run(0.5f);
        Assert.Equal(reached, bar.fillAmount);
        LoadingScreen.Percentage = 1;
        Host.Run(1.5f);
        Assert.Equal(1f, bar.fillAmount);
        // A manual transition stays open even with the bar full.
        Assert.NotNull(Open<LoadingScreen>());
    }

    [Fact]
    public void MenuManagerShowsTheStartScreenPerSceneAndAnswersThePermission()
    {
        Launch();
        RunUntil(() => shown.Count > 0);
        Assert.Equal(new[] { "SplashScreen" }, shown);
        // The permission callback is private and takes its answer as a string.
        MethodInfo answer = typeof(MenuManager).GetMethod("StoragePermissionCallback", BindingFlags.Instance | BindingFlags.NonPublic);
        answer.Invoke(MenuManager.Instance, new object[] { "true" });
        // The answer "true" leaves the permission request prompt as the only open view and back
        // closes it; "false" then brings up the splash.
        Assert.IsType<PermissionRequestPrompt>(Assert.Single(Views()));
        Back();
        Assert.Empty(Views());
        answer.Invoke(MenuManager.Instance, new object[] { "false" });
        Assert.NotNull(Open<SplashScreen>());

        foreach (var (scene, view) in new[] { (MenuManager.gameScene, typeof(HUD)), ("03-Credits", null) })
        {
            UIManager.CloseAllViewOfLayer(ViewLayers.Main);
            // The manager is destroyed so that the Instance read after the load belongs to the new
            // scene.
            UnityEngine.Object.Destroy(MenuManager.Instance.gameObject);
            SceneManager.LoadScene(scene);
            Host.Frame();
            _ = MenuManager.Instance;
            Host.Frame();
            // The game scene opens only the HUD, and the credits scene opens no view at all.
            Assert.Equal(view, Views().SingleOrDefault()?.GetType());
        }
    }

    [Fact]
    public void AdsPlayUnderTheSponsorPromptElseTheInternetPromptShows()
    {
        Launch();
        var publicity = PublicityManager.Instance;
        int finished = 0;
        publicity.OnAdsFinished += () => finished++;
        publicity.ShowAds();
        var prompt = Open<SponsorBillboardPrompt>();
        // The prompt's image stays hidden while the ad plays under it.
        Assert.False(Get<UnityEngine.UI.RawImage>(prompt, "image").gameObject.activeSelf);
        Host.Frame(); Host.Frame();
        Assert.Equal(1, finished);
        Assert.Null(Open<SponsorBillboardPrompt>());

        // Offline with the ad available, and online with it unavailable, both show the internet
        // prompt instead of the sponsor prompt.
        foreach (bool offline in new[] { true, false })
        {
            Host.SetReachability(offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaCarrierDataNetwork);
            App.Models.AdMob.Available = offline;
            publicity.ShowAds();
            Assert.Equal("Prompts/InternetRequiredTitle", PromptTitle());
            Assert.Null(Open<SponsorBillboardPrompt>());
            UIManager.CloseAllViewOfType<GenericPrompt>();
            Host.Frame();
        }
        // Neither failed attempt raised OnAdsFinished.
        Assert.Equal(1, finished);
    }
}
