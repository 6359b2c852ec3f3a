/*
 * Covers UI prompts and small components. Tests check the generic prompt's localized texts and
 * callbacks, the back key cancelling only the top prompt, the credits version and the how-to
 * paging. They also cover main-view replacement and its events, a profile carried into a new
 * Universe, and events forwarded by the mouse, spray and right-to-left alignment components.
 */
using I2.Loc;
using TMPro;
using UI;
using UnityEngine;
using Xunit;

public class FrameTests : TestBase
{

    [Fact]
    public void GenericPromptShowsItsTermsAndCallsBack()
    {
        bool confirmed = false;
        GenericPrompt.Pop(GenericPrompt.CannedMessage.UNAVAILABLE_CONTENT);
        // Subscribing after Pop still receives the confirm, and HandleConfirm raises it without
        // waiting for a frame.
        GenericPrompt.OnConfirm += () => confirmed = true;
        Host.Frame();
        var prompt = UIManager.GetInstance<GenericPrompt>();
        Assert.Equal("Not available", Text(prompt, "Title"));
        Assert.Equal("This content is not available yet.", Text(prompt, "Message"));
        Assert.Equal("OK", Text(prompt, "Button"));
        prompt.HandleConfirm();
        Assert.True(confirmed);
    }

    [Fact]
    public void BackCancelsTheTopPromptAndTheQuitPromptQuitsOnConfirm()
    {
        bool cancelled = false;
        UIManager.ShowView<CreditsPrompt>(ViewLayers.Modal);
        GenericPrompt.Pop(new LocalizedString { mTerm = "Prompts/QuitGameTitle" }, new LocalizedString(), new LocalizedString());
        GenericPrompt.OnCancel += () => cancelled = true;
        Host.Frame();
        // Escape cancels only the topmost prompt; the credits view under it stays open, even with
        // the key still held on the next frame.
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Assert.True(cancelled);
        Assert.Null(UIManager.GetInstance<GenericPrompt>());
        Assert.NotNull(UIManager.GetInstance<CreditsPrompt>());
        Host.Frame();
        Assert.NotNull(UIManager.GetInstance<CreditsPrompt>());

        GenericPrompt.Pop(GenericPrompt.CannedMessage.QUIT_GAME);
        Host.Frame();
        Assert.Equal("Do you want to quit the game?", Text(UIManager.GetInstance<GenericPrompt>(), "Message"));
        // Quitted is checked before confirming, to show that quitting comes from HandleConfirm and
        // not from popping the prompt.
        Assert.False(Application.Quitted);
        UIManager.GetInstance<GenericPrompt>().HandleConfirm();
        Assert.True(Application.Quitted);
    }

    [Fact]
    public void CreditsShowTheAppVersion()
    {
        UIManager.ShowView<CreditsPrompt>(ViewLayers.Prompt);
        string details = Get<TextMeshProUGUI>(UIManager.GetInstance<CreditsPrompt>(), "detailsText").text;
        // The details text has its [AppVersion] placeholder replaced by Application.version.
        Assert.Contains(Application.version, details);
        Assert.DoesNotContain("[AppVersion]", details);
    }

    [Fact]
    public void HowToPagesTurnWithArrowsThatStopAtBothEnds()
    {
        UIManager.ShowView<HowToPrompt>(ViewLayers.Prompt);
        Host.Frame();
        var prompt = UIManager.GetInstance<HowToPrompt>();
        Assert.Equal("1/3", Get<TextMeshProUGUI>(prompt, "progressionText").text);
        Assert.Equal("Jump", Text(prompt, "Title"));
        Assert.False(Get<GameObject>(prompt, "leftArrow").activeSelf);
        // On page 1 the left arrow is hidden and Previous does nothing, and three Next clicks stop
        // at 3/3.
        prompt.OnPreviousClicked();
        Assert.Equal("1/3", Get<TextMeshProUGUI>(prompt, "progressionText").text);
        prompt.OnNextClicked();
        prompt.OnNextClicked();
        prompt.OnNextClicked();
        Assert.Equal("3/3", Get<TextMeshProUGUI>(prompt, "progressionText").text);
        Assert.Equal("Rescue the citizens on your way.", Text(prompt, "Description"));
        Assert.False(Get<GameObject>(prompt, "rightArrow").activeSelf);
        Assert.True(Get<GameObject>(prompt, "leftArrow").activeSelf);
        prompt.OnPreviousClicked();
        Assert.Equal("2/3", Get<TextMeshProUGUI>(prompt, "progressionText").text);
        Assert.True(Get<GameObject>(prompt, "rightArrow").activeSelf);
    }

    [Fact]
    public void MainViewsReplaceEachOtherAndAreAnnouncedAfterStart()
    {
        int shown = 0, closed = 0;
        UIManager.OnShowedView += (view, info) => shown++;
        UIManager.OnClosedView += (view, info) => closed++;
        UIManager.ShowView<CreditsPrompt>();
        // OnShowedView fires only after a frame, once the view has started. Showing another main
        // view closes the first at once, leaving a single View.
        Assert.Equal(0, shown);
        Host.Frame();
        Assert.Equal(1, shown);
        UIManager.ShowView(typeof(HowToPrompt));
        Assert.Equal(1, closed);
        Assert.Null(UIManager.GetInstance(typeof(CreditsPrompt)));
        Assert.Single(UIManager.GetInstances(typeof(View)));
    }

    [Fact]
    public void TheProfileWrittenByOneRunIsReadByTheNext()
    {
        Preference.Load();
        Preference.ActiveProfile.SetValue("best", 42);
        // A subscriber is called at once when a profile is already loaded, so loads is 1 before
        // any frame; the Universe's load on the next frame makes it 2.
        new GameObject("Universe", typeof(Universe));
        int loads = 0;
        Preference.OnProfileLoaded += () => loads++;
        Assert.Equal(1, loads);
        Host.Frame();
        Assert.Equal(2, loads);
        Assert.True(Preference.ActiveProfile.HasKey("best"));
        Assert.Equal(42, Preference.ActiveProfile.GetValue<int>("best"));
        // A key that was never set reads as the type's default, 0 here.
        Assert.Equal(0, Preference.ActiveProfile.GetValue<int>("missing"));
    }

    [Fact]
    public void MouseInputSprayAndAlignTextForwardTheirEvents()
    {
        var mouse = new GameObject("Mouse", typeof(Collider), typeof(MouseInputEvent));
        int entered = 0;
        mouse.GetComponent<MouseInputEvent>().OnEnter += () => entered++;
        Host.Send(mouse, "OnMouseEnter");
        Host.Send(mouse, "OnMouseOver");
        // Only OnMouseEnter raises OnEnter, so OnMouseOver leaves the count at 1.
        Assert.Equal(1, entered);

        var spray = new GameObject("Spray").AddComponent<Spray>();
        GameObject ended = null;
        spray.OnAnimationEnd += sender => ended = sender;
        spray.TriggerAnimationEnd();
        Assert.Same(spray.gameObject, ended);

        LocalizationManager.CurrentLanguage = "Arabic";
        // The label starts inactive so its alignment is set first; under Arabic, activation turns
        // MiddleLeft into MiddleRight.
        GameObject label = Inactive("Label", typeof(UnityEngine.UI.Text), typeof(Localize), typeof(AlignText));
        label.GetComponent<UnityEngine.UI.Text>().alignment = TextAnchor.MiddleLeft;
        label.SetActive(true);
        Assert.Equal(TextAnchor.MiddleRight, label.GetComponent<UnityEngine.UI.Text>().alignment);
    }
}
