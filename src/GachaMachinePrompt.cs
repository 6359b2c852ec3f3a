/*
 * Gacha machine screen. Start blocks camera drag and character input, hides the HUD, and a frame
 * later shows sponsor content, enables pay only when the player has enough tokens, and locks game
 * sounds. A play comes either from paying tokens or from watching an ad; both lead to
 * ActivateGacha, which switches to the reveal section, grants one random reward and saves currency
 * and items. Closing through OnCloseClicked restores the HUD. Input and drag are unblocked by
 * OnScreenClosed, OnDestroy and OnCloseClicked, and the sound lock is released in OnScreenClosed.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class GachaMachinePrompt : View
{
    private const int MIN_GACHA_COIN_REWARD = 1;
    private const int MAX_GACHA_COIN_REWARD = 10;
    private const int MIN_ITEM_REWARD = 2;
    private const int MAX_ITEM_REWARD = 5;
    /// <summary>
    /// Number of extra draw slots that give tokens instead of an item, traced in
    /// AddRandomRewardItem.
    /// </summary>
    private const int GACHA_COIN_REWARD_RATE = 3;

    [SerializeField]
    private TextMeshProUGUI playerGachaTokenText;
    [SerializeField]
    private UButton payButton;
    [SerializeField]
    private UButton watchAdButton;
    [SerializeField]
    private GameObject paySection;
    [SerializeField]
    private GameObject sponsorSection;
    [SerializeField]
    private RawImage sponsorImage;
    [SerializeField]
    private GameObject revealSection;
    [SerializeField]
    private TextMeshProUGUI rewardAmountText;
    [SerializeField]
    private TextMeshProUGUI rewardNameText;
    [SerializeField]
    private TextMeshProUGUI videoRewardText;
    [SerializeField]
    private RawImage rewardIcon;
    [SerializeField]
    private I2.Loc.LocalizedString token;
    [SerializeField]
    private I2.Loc.LocalizedString tokens;

    /// <summary>
    /// cashAmount is both the token cost of a play and the tokens an ad grants; videoTokensReward
    /// only sets the displayed ad reward text.
    /// </summary>
    public static int cashAmount = 5;
    public static int videoTokensReward = 5;

    [SerializeField]
    private Texture GachaCoinTexture;

    [SerializeField]
    private List<Item> possibleRewardItems = new List<Item>();

    IEnumerator Start()
    {
        CameraManager.Instance.BlockDrag = true;
        CharacterInput.Instance.SetBlockAllInput(true);
        rewardAmountText.transform.parent.gameObject.SetActive(false);
        playerGachaTokenText.text = ScoreManager.GachaToken.ToString();
        if (HUD.Instance)
        {
            HUD.Instance.SetHudActive(false);
        }
        SetWatchButtonInteractable(true);
        // Everything below runs one frame after the first part of Start.
        yield return null;

        Manager<PublicityManager>.Instance.ShowRawImageContent(sponsorImage, false);
        HandleSponsorLayout();
        // With the default cost of 5, a player holding 4 tokens sees pay disabled; OnPayClicked
        // itself does not check the balance.
        payButton.Interactable = ScoreManager.GachaToken >= cashAmount;
        Audio.AudioManager.Play(AudioTag.SFX_GachaLand);
        Manager<Audio.AudioManager>.Instance.LockGameSounds(GetType().ToString());
        UIManager.OnClosedView += OnScreenClosed;
    }
    /// <summary>
    /// pauseStatus is ignored, so Intro starts on both pausing and resuming.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        StartCoroutine(Intro());
    }
    private void OnScreenClosed(IView screen, IViewInfo viewInfo)
    {
        if (screen == this)
        {
            UIManager.OnClosedView -= OnScreenClosed;
            Manager<Audio.AudioManager>.Instance.UnlockGameSounds(GetType().ToString());
            CharacterInput.Instance.SetBlockAllInput(false);
            CameraManager.Instance.BlockDrag = false;
        }
    }

    private void HandleSponsorLayout()
    {
        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            sponsorSection.SetActive(true);
            videoRewardText.text = "+" + (videoTokensReward * 2).ToString();
        }
        else
        {
            sponsorSection.SetActive(false);
            videoRewardText.text = "+" + (videoTokensReward).ToString();
        }
    }
    public void OnPayClicked()
    {
        ScoreManager.GachaToken -= cashAmount;
        ActivateGacha();
    }
    public void OnWatchAds()
    {
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
        Manager<PublicityManager>.Instance.OnAdsFinished += OnVideoWatched;
        Manager<PublicityManager>.Instance.ShowAds();
    }
    private void OnVideoWatched()
    {
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
        // ActivateGacha does not deduct tokens, so an ad grants cashAmount tokens (twice with a
        // sponsor) and also one free play.
        ScoreManager.GachaToken += cashAmount;
        if (Manager<PublicityManager>.Instance.HasSponsor())
        {
            ScoreManager.GachaToken += cashAmount;
        }
        playerGachaTokenText.text = ScoreManager.GachaToken.ToString();
        playerGachaTokenText.alignment = I2.Loc.LocalizationManager.IsRight2Left ? TMPro.TextAlignmentOptions.Right : TMPro.TextAlignmentOptions.Left;
        // Only one ad play is allowed per opening of the prompt.
        SetWatchButtonInteractable(false);
        ActivateGacha();
    }

    private void SetWatchButtonInteractable(bool state)
    {
        // Requires at least two TextMeshProUGUI children on the button; when enabled, the first is
        // white and the second black, and both turn greyedOut when disabled.
        watchAdButton.GetComponent<Image>().color = state ?Color.white : Manager<ColorManager>.Instance.greyedOut;
        var textboxes = watchAdButton.GetComponentsInChildren<TextMeshProUGUI>();
        textboxes[0].color = state ? Color.white : Manager<ColorManager>.Instance.greyedOut;
        textboxes[1].color = state ? Color.black : Manager<ColorManager>.Instance.greyedOut;
        watchAdButton.Interactable = state;
    }

    /// <summary>
    /// Unblocks input and drag here too, so they are restored however the view goes away.
    /// </summary>
    private void OnDestroy()
    {
        Manager<PublicityManager>.Instance.OnAdsFinished -= OnVideoWatched;
        CharacterInput.Instance.SetBlockAllInput(false);
        CameraManager.Instance.BlockDrag = false;
    }
    /// <summary>
    /// The HUD is restored only on this path (and through Back), not in OnScreenClosed.
    /// </summary>
    public void OnCloseClicked()
    {
        if (HUD.Instance)
        {
            HUD.Instance.SetHudActive(true);
        }
        UIManager.CloseView(this);
        CharacterInput.Instance.SetBlockAllInput(false);
        CameraManager.Instance.BlockDrag = false;
    }

    /// <summary>
    /// The reward is added before both saves, so the saved currency and items include it.
    /// </summary>
    private void ActivateGacha()
    {
        Audio.AudioManager.Play(AudioTag.SFX_GachaUse);
        playerGachaTokenText.text = ScoreManager.GachaToken.ToString();
        playerGachaTokenText.alignment = I2.Loc.LocalizationManager.IsRight2Left ? TMPro.TextAlignmentOptions.Right : TMPro.TextAlignmentOptions.Left;
        paySection.SetActive(false);
        revealSection.SetActive(true);
        AddRandomRewardItem();
        Manager<ScoreManager>.Instance.SaveCurrency();
        Manager<InventoryManager>.Instance.SaveItems();
    }

    private void AddRandomRewardItem()
    {
        // Only items whose IsAvailable is true can be drawn.
        List<Item> itemPool = new List<Item>();
        for (int i = 0; i < possibleRewardItems.Count; i++)
        {
            if (possibleRewardItems[i].IsAvailable())
            {
                itemPool.Add(possibleRewardItems[i]);
            }
        }

        // Int Range excludes the max, so with 4 available items this picks from -3 to 3: the three
        // negative values give tokens (3/7) and 0 to 3 index an item. With no items it is always
        // negative.
        int itemRandomIndex = UnityEngine.Random.Range(-GACHA_COIN_REWARD_RATE, itemPool.Count);
        if (itemRandomIndex < 0)
        {
            rewardIcon.texture = GachaCoinTexture; 
            rewardAmountText.transform.parent.gameObject.SetActive(true);
            // Token reward from 1 to 10 inclusive.
            int amount = UnityEngine.Random.Range(MIN_GACHA_COIN_REWARD, (MAX_GACHA_COIN_REWARD + 1));
            rewardAmountText.text = amount.ToString();
            ScoreManager.GachaToken += amount;
            playerGachaTokenText.text = ScoreManager.GachaToken.ToString();
            // Singular text only when exactly 1 token is won.
            rewardNameText.text = amount == 1 ? token : tokens;
        }
        else
        {
            rewardIcon.texture = itemPool[itemRandomIndex].Icon;
            // Item reward from 2 to 5 inclusive, added to the inventory entry of that item's type.
            int quantity = UnityEngine.Random.Range(MIN_ITEM_REWARD, MAX_ITEM_REWARD + 1);
            rewardAmountText.transform.parent.gameObject.SetActive(true);
            rewardAmountText.text = quantity.ToString();
            Manager<InventoryManager>.Instance.GetItem(itemPool[itemRandomIndex].ItemType).Quantity += quantity;
            rewardNameText.text = itemPool[itemRandomIndex].Title;
        }
    }
    public override void Back()
    {
        base.Back();
        OnCloseClicked();
    }
}
