/*
 * Checkpoint prompt that offers a respawn after failing. On Awake it shows sponsor content,
 * force-closes the pause menu, sets the sponsor layout, calls TimeManager.SetTarget and locks game
 * sounds under this type's name. The lock is released when UIManager reports that this view has
 * closed. Watching an ad respawns the character and waits for OnAdsFinished to grant cash and
 * close every Prompt-layer view. Back instead opens the fail result prompt.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

public class CheckpointPrompt : View
{
    [SerializeField]
    private CanvasGroup purchaseRespawnCanvasGroup;
    [SerializeField]
    private GameObject sponsorWrapper;
    [SerializeField]
    private RawImage sponsorImage;
    [SerializeField]
    private TMPro.TextMeshProUGUI videoRewardText;

    public static int cashAmount = 250;
    public static int videoCashReward = 250;

    private void Awake()
    {
        bool hasEnoughMoney = ScoreManager.Cash > ScoreManager.respawnCost;

        Manager<PublicityManager>.Instance.ShowRawImageContent(sponsorImage, false);
        UIManager.ForceCloseAllViewOfType<PauseMenuPrompt>();
        HandleSponsorLayout();
        TimeManager.SetTarget(0f, 0.5f);
        Manager<Audio.AudioManager>.Instance.LockGameSounds(GetType().ToString());
        // Unsubscribed in OnScreenClosed once this view is the one closed, which is also where the
        // sound lock is released.
        UIManager.OnClosedView += OnScreenClosed;
    }
    private void OnScreenClosed(IView screen, IViewInfo viewInfo)
    {
        if (screen == this)
        {
            UIManager.OnClosedView -= OnScreenClosed;
            Manager<Audio.AudioManager>.Instance.UnlockGameSounds(GetType().ToString());
        }
    }
    private void HandleSponsorLayout()
    {
        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            sponsorWrapper.SetActive(true);
            // Text shows videoCashReward, but OnVideoWatched grants cashAmount; both default to
            // 250, so the text reads +500 with a sponsor and the grant is 250 twice.
            videoRewardText.text = "+" + (videoCashReward * 2).ToString();
        }
        else
        {
            sponsorWrapper.SetActive(false);
            videoRewardText.text = "+" + (videoCashReward).ToString();
        }
    }
    public void WatchVideoForRespawn()
    {
        if (!Manager<PublicityManager>.Instance.HasInternet())
        {
            Manager<PublicityManager>.Instance.ShowInternetRequiredPrompt();
        }
        else
        {
            // The respawn happens before the ad is shown, not when it finishes.
            MainCharacter.Instance.Respawn(false, false);
            // Removing before adding keeps the handler registered once even if the button is
            // tapped again.
            Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
            Manager<PublicityManager>.Instance.OnAdsFinished += OnVideoWatched;
            Manager<PublicityManager>.Instance.ShowAds();
        }
    }
    private void OnVideoWatched()
    {
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
        ScoreManager.Cash += cashAmount;
        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            ScoreManager.Cash += cashAmount;
        }
        Manager<ScoreManager>.Instance.SaveCurrency();
        TimeManager.SetTarget(1f, 0f);
        // Closing the whole Prompt layer also closes this view, which fires OnScreenClosed.
        UIManager.CloseAllViewOfLayer(ViewLayers.Prompt);
    }

    private void OnDestroy()
    {
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
    }

    /// <summary>
    /// Backing out closes this prompt and shows the fail result instead of respawning.
    /// </summary>
    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
        UIManager.ShowView(typeof(ResultPromptFail), ViewLayers.Prompt);
    }
}
