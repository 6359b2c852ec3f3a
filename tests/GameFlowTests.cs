/*
 * Drives the game scene through whole runs, starting from the home screen. Helpers such as Play,
 * Touch, Open, RunUntil, Back, ContinueHome and NextRun start runs, touch spawned objects and step
 * through prompts. The tests then check scores, the HUD, inventory and shop tiles, and prompt
 * state. Many checks zero a value and call Preference.Load, so they prove what was saved rather
 * than what stayed in memory.
 */
using System.Linq;
using TMPro;
using App.Views;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game scene's jobs (rescue, exit machine, checkpoint, billboard, inventory, shop, gacha), from
// Start on the home screen.
public class GameFlowTests : StartTestBase
{
    /// <summary>
    /// Picks the first active clone of a prefab by name, so which citizen or pickup is returned
    /// follows object order; First throws when none is active.
    /// </summary>
    static GameObject Spawned(string name) { return Host.Objects.First(o => o.activeInHierarchy && o.name == name + "(Clone)"); }

    [Fact]
    public void CitizenRescueScoresCountsFillsItsHudSlotAndMarksIt()
    {
        Play();
        int score = ScoreManager.Score, citizens = ScoreManager.Citizen;
        GameObject citizen = Spawned("Citizen");
        var spawner = citizen.transform.parent.GetComponent<SpawnerCitizen>();
        // The spawner's citizen id ties the pickup both to the HUD slot named Slot plus that id
        // and to its ECitizen entry in the manager.
        Touch(citizen);
        Assert.Equal(score + 250, ScoreManager.Score);
        Assert.Equal(citizens + 1, ScoreManager.Citizen);
        Assert.True(Child(HUD.Instance, "Slot" + spawner.GetCitizenID()).activeSelf);
        Assert.True(CitizenManager.Instance.GetCitizen((ECitizen)spawner.GetCitizenID()).collected);
    }

    [Fact]
    public void ExitMachineScoresShakesAndActivatesThenTheWinPromptUnlocksCitizensAndGoesHome()
    {
        Play();
        var citizen = (ECitizen)Spawned("Citizen").transform.parent.GetComponent<SpawnerCitizen>().GetCitizenID();
        // A citizen is rescued before the exit, so the win prompt has one citizen whose unlock
        // count becomes 1.
        Touch(Spawned("Citizen"));
        int score = ScoreManager.Score;
        GameObject janice = Spawned("Janice");
        MainCharacter.Instance.IsTutorialComplete = true;
        Touch(janice);
        Assert.Equal(score + 1000, ScoreManager.Score);
        Assert.Equal(0, AchievementManager.Instance.GetCurrentGoalCount(Resources.Load<UAchievement>("Achievements/HardJanice")));
        Assert.True(MainCharacter.Instance.EndingLevel());
        Assert.Contains("Exit", Get<Animator>(janice.GetComponent<Janice>(), "exitAnimator").Triggers);
        // After 0.6 seconds the sprite animator shows Activate, but the win prompt opens only
        // later, within two more seconds.
        Host.Run(0.6f);
        Assert.Equal("Activate", janice.GetComponent<SpriteSheetAnimator>().Current);
        Assert.Null(Open<ResultPromptWin>());
        RunUntil(() => Open<ResultPromptWin>() != null, 2);
        Host.Frame();
        Assert.Equal(1, CitizenManager.Instance.GetCitizen(citizen).nbTimesUnlocked);

        Open<ResultPromptWin>().OnContinue();
        RunUntil(() => Open<HomeScreen>() != null && Open<LoadingScreen>() == null, 3);
        // The menu's yearbook and achievements show the run.
        Open<HomeScreen>().OnMenuClick();
        Host.Frame();
        var entry = Open<MenuScreen>().GetComponentsInChildren<CitizenYearbookEntry>().Single(e => e.Citizen == CitizenManager.Instance.GetCitizen(citizen));
        // The yearbook entry is matched by its citizen, and the third AchievementDisplay is taken
        // by its order in the menu.
        Assert.Equal("1/3", Get<TextMeshProUGUI>(entry, "countText").text);
        Assert.Equal("500/500", Get<TextMeshProUGUI>(Open<MenuScreen>().GetComponentsInChildren<AchievementDisplay>()[2], "progression").text);
    }

    // Death with no checkpoint, then the fail prompt's continue, home.
    static void FailRun()
    {
        MainCharacter.Instance.Die(false);
        Host.Frame();
        ContinueHome();
    }

    [Fact]
    public void ANewRunStartsWithNoScoreCashOrCitizensAndCountsItsOwn()
    {
        Play();
        Touch(Spawned("Citizen"));
        Touch(Spawned("Cash"));
        FailRun();
        // MaxCitizen is set to 5 before NextRun to show that the new run sets its own total: after
        // one rescue the HUD reads 1/2, not 1/5.
        ScoreManager.MaxCitizen = 5;
        NextRun();
        Assert.Equal(0, ScoreManager.Score + ScoreManager.CurrentCash + ScoreManager.Citizen);
        Touch(Spawned("Citizen"));
        Assert.Equal("1/2", Get<TextMeshProUGUI>(HUD.Instance.GetComponentInChildren<CitizenDisplay>(), "quantityLabel").text);
    }

    [Fact]
    public void AFailedRunSavesItsPickupsAndUsedItems()
    {
        Play();
        int cash = ScoreManager.Cash, tokens = ScoreManager.GachaToken;
        Touch(Spawned("Cash"));
        Touch(Spawned("GachaToken"));
        Jetpack.Power.Activate();
        FailRun();
        // Cash and tokens are zeroed in memory before Load, so cash + 100, tokens + 1 and the
        // jetpack count of 2 must come from the save written when the run failed.
        ScoreManager.Cash = ScoreManager.GachaToken = 0;
        Preference.Load();
        Assert.Equal(new[] { cash + 100, tokens + 1, 2 }, new[] { ScoreManager.Cash, ScoreManager.GachaToken, Jetpack.Quantity });
    }

    [Fact]
    public void CheckpointVideoRespawnsAndPaysOnceWithoutSponsorAndBackFails()
    {
        // Through the run's checkpoint, then a hazard's death far from it.
        GameObject DieAfterCheckpoint()
        {
            GameObject reached = Spawned("IslandCheckpoint");
            Touch(reached);
            // Moving the character far from the checkpoint before dying shows that a respawn puts
            // it back at the checkpoint's Start child.
            MainCharacter.Instance.transform.position = new Vector3(40, -20, 0);
            MainCharacter.Instance.Die(true);
            Host.Frame();
            return reached;
        }
        Play();
        // A cash of 10 plus the 250 reward paid once gives the 260 checked after the respawn and
        // again after reloading.
        ScoreManager.Cash = 10;
        DieAfterCheckpoint();
        var prompt = Open<CheckpointPrompt>();
        Assert.Equal("+250", Get<TextMeshProUGUI>(prompt, "videoRewardText").text);
        Assert.False(Get<GameObject>(prompt, "sponsorWrapper").activeSelf);

        Host.SetReachability(NetworkReachability.NotReachable);
        // Offline, asking for the video leaves the character dead and opens the internet-required
        // prompt, whose title term is compared unlocalized.
        prompt.WatchVideoForRespawn();
        Assert.True(MainCharacter.Instance.Dead);
        Assert.Equal("Prompts/InternetRequiredTitle", PromptTitle());
        UIManager.CloseAllViewOfType<GenericPrompt>();

        Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
        // An ad refused (none ready), then back: the prompt closes, failing the run, and leaves no
        // handler, so the next run's watched ad pays once.
        App.Models.AdMob.Available = false;
        prompt.WatchVideoForRespawn();
        UIManager.CloseAllViewOfType<GenericPrompt>();
        Back();
        Assert.Null(Open<CheckpointPrompt>());
        ContinueHome();
        App.Models.AdMob.Available = true;
        NextRun();
        GameObject checkpoint = DieAfterCheckpoint();
        // With an ad ready, the character lives again at once and stands on the checkpoint's Start
        // position.
        Open<CheckpointPrompt>().WatchVideoForRespawn();
        Assert.False(MainCharacter.Instance.Dead);
        Assert.Equal(Child(checkpoint.GetComponent<IslandCheckpoint>(), "Start").transform.position, MainCharacter.Instance.transform.position);
        // Two frames pass before cash is read; 10 + 250 = 260, and the prompt has closed.
        Host.Frame(); Host.Frame();
        Assert.Equal(260, ScoreManager.Cash);
        Assert.Null(Open<CheckpointPrompt>());
        ScoreManager.Cash = 0;
        // Zeroing cash before Load shows that the 260 was written to the save.
        Preference.Load();
        Assert.Equal(260, ScoreManager.Cash);
    }

    [Fact]
    public void BillboardHidesItsPublicityArea()
    {
        GameObject billboard = Inactive("Billboard", typeof(Billboard));
        GameObject area = new GameObject("Area", typeof(SpriteRenderer));
        area.transform.SetParent(billboard.transform);
        // The area is assigned while the billboard is inactive, so activation hides it.
        Set(billboard.GetComponent<Billboard>(), "publicityArea", area);
        billboard.SetActive(true);
        Assert.False(area.activeSelf);
    }

    static void AssertTile(InventoryItemDisplay tile, bool greyed, bool interactable)
    {
        ColorManager colors = ColorManager.Instance;
        // A greyed tile uses ColorManager's greyed colours for background and icon, otherwise
        // white. Interactable is checked separately, because an item in use is ungreyed but cannot
        // be pressed.
        Assert.Equal(greyed ? colors.greyedOutItemBackground : Color.white, Get<Image>(tile, "background").color);
        Assert.Equal(greyed ? colors.greyedOutItemIcon : Color.white, Get<RawImage>(tile, "icon").color);
        Assert.Equal(interactable, Get<UButton>(tile, "button").Interactable);
    }

    [Fact]
    public void InventoryTileStatesGoDeadInUseLockedEmptyAvailableAndUseOrCancels()
    {
        Play();
        var jetpack = Child(HUD.Instance, "Jetpack").GetComponent<InventoryItemDisplay>();
        var magnet = Child(HUD.Instance, "Magnet").GetComponent<InventoryItemDisplay>();
        // The jetpack tile starts live and the magnet greyed. An active magnet power makes its
        // tile live, and Use on it then cancels the power.
        AssertTile(jetpack, greyed: false, interactable: true);
        AssertTile(magnet, greyed: true, interactable: false);
        Magnet.Power.Activate();
        AssertTile(magnet, greyed: false, interactable: true);
        magnet.Use();
        Assert.False(Magnet.Power.InUse);
        AssertTile(magnet, greyed: true, interactable: false);

        Jetpack.Quantity = 1;
        // With one jetpack, Use takes the count to 0 while the power runs. The power ends before
        // 3.1 seconds pass, and the empty tile then greys out.
        jetpack.Use();
        Assert.True(Jetpack.Power.InUse);
        Assert.Equal(0, Jetpack.Quantity);
        Assert.False(Child(HUD.Instance, "Inventory").activeSelf);
        Assert.True(Get<GameObject>(jetpack, "selectionRay").activeSelf);
        Assert.Same(Jetpack.IconActive, Get<RawImage>(jetpack, "icon").texture);
        AssertTile(jetpack, greyed: false, interactable: false);
        Host.Run(3.1f);
        Assert.False(Jetpack.Power.InUse);
        Assert.Same(Jetpack.Icon, Get<RawImage>(jetpack, "icon").texture);
        AssertTile(jetpack, greyed: true, interactable: false);

        Jetpack.Quantity = 2;
        // Once the character is dead, the tile stays greyed and inert even with two in stock and
        // the power active; only the selection ray still shows.
        MainCharacter.Instance.Die(false);
        Jetpack.Power.Activate();
        Assert.True(Get<GameObject>(jetpack, "selectionRay").activeSelf);
        AssertTile(jetpack, greyed: true, interactable: false);
    }

    [Fact]
    public void InventoryTileRedrawsWhenAPickupAddsToAnEmptyItem()
    {
        Play();
        var jetpack = Child(HUD.Instance, "Jetpack").GetComponent<InventoryItemDisplay>();
        Jetpack.Quantity = 0;
        AssertTile(jetpack, greyed: true, interactable: false);
        // The Hairspray pickup adds to the empty jetpack count, and the tile redraws without a
        // frame.
        Touch(Spawned("Hairspray"));
        AssertTile(jetpack, greyed: false, interactable: true);
    }

    [Fact]
    public void MagnetTileDrawsAllTheLevelsMoney()
    {
        Play();
        Magnet.Quantity = 1;
        Child(HUD.Instance, "Magnet").GetComponent<InventoryItemDisplay>().Use();
        // After 1.5 seconds of magnet, the first active Cash and GachaToken sit exactly at the
        // character's position.
        Host.Run(1.5f);
        Assert.All(new[] { "Cash", "GachaToken" }, money => Assert.Equal(MainCharacter.Instance.transform.position, Spawned(money).transform.position));
    }

    [Fact]
    public void InventoryButtonShowsThePanelAUseHidAndHidesItAgain()
    {
        Play();
        GameObject panel = Child(HUD.Instance, "Inventory");
        // Use hides the inventory panel, and the inventory button then toggles it.
        Child(HUD.Instance, "Jetpack").GetComponent<InventoryItemDisplay>().Use();
        Assert.False(panel.activeSelf);
        HUD.Instance.OnInventoryClick();
        Assert.True(panel.activeSelf);
        HUD.Instance.OnInventoryClick();
        Assert.False(panel.activeSelf);
    }

    static void AssertShop(ShopItemDisplay tile, bool locked, bool outOfStock, bool greyed)
    {
        Assert.Equal(locked, Get<GameObject>(tile, "lockedState").activeSelf);
        Assert.Equal(!locked, Get<GameObject>(tile, "unlockedState").activeSelf);
        Assert.Equal(outOfStock, Get<GameObject>(tile, "outOfStockState").activeSelf);
        // A locked tile swaps its state objects and disables its button. Out of stock only adds
        // its overlay, and the icon greys when the item is locked or empty.
        Assert.Equal(!locked, Get<UButton>(tile, "button").Interactable);
        Assert.Equal(greyed ? ColorManager.Instance.greyedOut : Color.white, Get<RawImage>(tile, "icon").color);
    }

    [Fact]
    public void ShopTileShowsLockedUnlockedAndOutOfStockAndBuysThroughThePrompt()
    {
        HomeScreen home = Home();
        // The magnet is set locked before the shop opens, so its tile draws from that state.
        Magnet.Unlocked = false; // as an older save holds it
        home.OnShopClick();
        Host.Frame();
        var tiles = Open<ShopScreen>().GetComponentsInChildren<ShopItemDisplay>();
        ShopItemDisplay jetpack = tiles[0], magnet = tiles[1];
        AssertShop(magnet, locked: true, outOfStock: false, greyed: true);
        AssertShop(jetpack, locked: false, outOfStock: false, greyed: false);
        Assert.Equal("300", Get<TextMeshProUGUI>(jetpack, "priceText").text);
        Jetpack.Quantity = 0;
        AssertShop(jetpack, locked: false, outOfStock: true, greyed: true);

        // 299 is one short of the 300 price, so Buy changes nothing and the prompt stays open. At
        // 300 the purchase spends everything, closes the prompt, restocks the tile to 1 and
        // triggers AddFX.
        ScoreManager.Cash = 299;
        Get<UButton>(jetpack, "button").onClick.Invoke();
        var prompt = Open<PowerupInfoPrompt>();
        Host.Frame();
        Assert.Equal("Hairspray", Get<TextMeshProUGUI>(prompt, "titleText").text);
        prompt.Buy();
        Assert.Equal(299, ScoreManager.Cash);
        Assert.NotNull(Open<PowerupInfoPrompt>());
        ScoreManager.Cash = 300;
        prompt.Buy();
        Assert.Equal(0, ScoreManager.Cash);
        Assert.Null(Open<PowerupInfoPrompt>());
        AssertShop(jetpack, locked: false, outOfStock: false, greyed: false);
        Assert.Contains("AddFX", Get<Animator>(jetpack, "animator").Triggers);

        // 600 buys the magnet unlock, and Load restores 100, so the unlock cost 500 and was saved
        // together with the jetpack count of 1.
        ScoreManager.Cash = 600;
        Get<UButton>(magnet, "button").onClick.Invoke();
        Open<PowerupInfoPrompt>().Buy();
        AssertShop(magnet, locked: false, outOfStock: false, greyed: false);
        ScoreManager.Cash = 5;
        Preference.Load();
        Assert.Equal(100, ScoreManager.Cash);
        Assert.Equal(1, Jetpack.Quantity);
        Assert.True(Magnet.Unlocked);
    }

    static GachaMachinePrompt Gacha(int tokens)
    {
        // The token count is set before opening the machine; 0.1 seconds lets the prompt appear.
        ScoreManager.GachaToken = tokens;
        HUD.Instance.OnGachaClick();
        Host.Run(0.1f);
        return Open<GachaMachinePrompt>();
    }

    [Fact]
    public void GachaPaysFromFiveTokensOrAnAdAndRewardsTokensOrAvailableItems()
    {
        Play();
        var gacha = Gacha(4);
        Assert.False(Get<UButton>(gacha, "payButton").Interactable);
        // While the machine is open the HUD's Content is hidden, and closing the machine shows it
        // again.
        Assert.False(Child(HUD.Instance, "Content").activeSelf);
        gacha.OnCloseClicked();
        Assert.True(Child(HUD.Instance, "Content").activeSelf);

        gacha = Gacha(5);
        Assert.True(Get<UButton>(gacha, "payButton").Interactable);
        ScoreManager.GachaToken = 200;
        // Seeding Random with 3 makes the 30 spins repeatable, and 200 tokens cover them at 5
        // each, 150 in all.
        Random.InitState(3);
        bool tokensWon = false, itemsWon = false;
        // One spin, paid (5 tokens) or granted (+5): the reveal shows what it won.
        void Spin(int cost, System.Action pay)
        {
            int tokens = ScoreManager.GachaToken, items = Jetpack.Quantity + Magnet.Quantity;
            pay();
            // The cost is added back to the token change. With 200 tokens, paying 5 and winning 3
            // leaves 198, and 198 - 200 + 5 = 3.
            int wonTokens = ScoreManager.GachaToken - tokens + cost, wonItems = Jetpack.Quantity + Magnet.Quantity - items;
            string amount = Get<TextMeshProUGUI>(gacha, "rewardAmountText").text, name = Get<TextMeshProUGUI>(gacha, "rewardNameText").text;
            if (wonTokens != 0) { Assert.InRange(wonTokens, 1, 10); Assert.Equal(0, wonItems); Assert.Equal(wonTokens == 1 ? "Token" : "Tokens", name); tokensWon = true; }
            else { Assert.InRange(wonItems, 2, 5); Assert.Contains(name, new[] { "Hairspray", "Magnet" }); itemsWon = true; }
            Assert.Equal((wonTokens + wonItems).ToString(), amount);
        }
        for (int i = 0; i < 30; i++) Spin(5, gacha.OnPayClicked);
        Assert.True(tokensWon && itemsWon);
        Assert.True(Magnet.Quantity > 0);
        Assert.False(Get<GameObject>(gacha, "paySection").activeSelf);
        Assert.True(Get<GameObject>(gacha, "revealSection").activeSelf);

        // A refused ad, then a watched one: it pays once.
        Spin(-5, () =>
        {
            App.Models.AdMob.Available = false;
            gacha.OnWatchAds();
            App.Models.AdMob.Available = true;
            gacha.OnWatchAds();
            Host.Frame(); Host.Frame();
        });
        // After the paid ad the watch button is off, and zeroing then reloading shows that the
        // gains were saved.
        Assert.False(Get<UButton>(gacha, "watchAdButton").Interactable);
        int saved = ScoreManager.GachaToken, savedItems = Jetpack.Quantity;
        ScoreManager.GachaToken = 0;
        Jetpack.Quantity = 0;
        Preference.Load();
        Assert.Equal(saved, ScoreManager.GachaToken);
        Assert.Equal(savedItems, Jetpack.Quantity);
        // A refused ad's handler goes with the closed prompt.
        App.Models.AdMob.Available = false;
        gacha.OnWatchAds();
        App.Models.AdMob.Available = true;
        gacha.OnCloseClicked();
        Host.Frame();
        PublicityManager.Instance.ShowAds();
        Host.Frame(); Host.Frame();
        // A machine left open when the run fails closes at home, with no level; the next level's camera is the camera.
        Gacha(0);
        FailRun();
        NextRun();
        Assert.Same(Host.Objects.Single(o => o.name == "Camera(Clone)").GetComponent<CameraManager>(), CameraManager.Instance);
        // With no HUD left, closing still closes.
        gacha = Gacha(0);
        // The HUD's view is closed first, so the machine's close runs with no HUD left.
        UIManager.CloseView(HUD.Instance);
        gacha.OnCloseClicked();
        Assert.Null(Open<GachaMachinePrompt>());
    }
}
