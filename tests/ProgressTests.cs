/*
 * Checks saved progress: the inventory, the citizens, yearbook entries and achievements, each read
 * from and written to the active preference profile. Preference.Load reloads the profile, so a
 * test writes values, reloads and reads them back to show they were saved. Menu clones the menu
 * screen prefab to reach its display components, which are given a definition and checked through
 * their fields.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UI;
using UnityEngine;
using Xunit;

public class ProgressTests : TestBase
{
    static T[] Menu<T>() { return Object.Instantiate(Resources.Load<GameObject>("UI/MenuScreen")).GetComponentsInChildren<T>(); }

    [Fact]
    public void InventoryTakesDefaultsSavesResetsAndDeactivates()
    {
        int loaded = 0;
        // Loading preferences alone loads no items; the first GetItem does that, raising
        // OnItemsLoaded once.
        InventoryManager.OnItemsLoaded += () => loaded++;
        Preference.Load();
        Assert.Equal(0, loaded);
        InventoryManager.Instance.GetItem(EItem.MAGNET);
        Assert.Equal(1, loaded);
        // A fresh profile takes the defaults, 3 jetpacks and unlocked, and the first load already
        // saves SAVED_ITEMS.
        Assert.Equal(3, Jetpack.Quantity);
        Assert.True(Jetpack.Unlocked);
        Assert.True(InventoryManager.Instance.GetItem(EItem.MAGNET).IsAvailable());
        Assert.True(Preference.ActiveProfile.HasKey("SAVED_ITEMS"));

        Jetpack.Quantity = 0;
        Assert.True(Jetpack.IsOutOfStock());
        // The reset is saved, so reloading gives 3 again.
        InventoryManager.Instance.ResetToDefaultValues();
        Preference.Load();
        Assert.Equal(3, Jetpack.Quantity);
        // A new profile with no saved items starts a locked item from its defaults.
        Magnet.UnlockedByDefault = false;
        Magnet.Quantity = 2;
        // With profile.json removed, reloading builds the magnet from its changed defaults, giving
        // 0 and locked whatever quantity it held.
        System.IO.File.Delete(System.IO.Path.Combine(Application.persistentDataPath, "profile.json"));
        Preference.Load();
        Assert.Equal(0, Magnet.Quantity);
        Assert.False(Magnet.Unlocked);

        int used = 0;
        Jetpack.Power.OnItemUsageConfirmed += () => used++;
        // Activating twice confirms usage only once. DeactivateAllItems ends the power and Cancel
        // does not, yet it still ends by itself within 3.1 s.
        Jetpack.Power.Activate();
        Jetpack.Power.Activate();
        Assert.Equal(1, used);
        Assert.True(Jetpack.Power.InUse);
        InventoryManager.Instance.DeactivateAllItems();
        Assert.False(Jetpack.Power.InUse);
        Jetpack.Power.Activate();
        Jetpack.Power.Cancel();
        Assert.True(Jetpack.Power.InUse, "the jetpack can't be cancelled");
        Host.Run(3.1f);
        Assert.False(Jetpack.Power.InUse);
    }

    [Fact]
    public void ASavedInventoryIsReadBackAndUnknownEntriesIgnored()
    {
        Preference.Load();
        // The save is written by hand: MAGNET is read back as 7, GHOST matches no item and is
        // skipped, and the jetpack, absent from the save, gets 0 instead of its default 3.
        Preference.ActiveProfile.SetValue("SAVED_ITEMS", new Dictionary<string, object>
        {
            ["MAGNET"] = new { quantity = 7, unlocked = true },
            ["GHOST"] = new { quantity = 1, unlocked = true },
        });
        Preference.Load();
        Item magnet = InventoryManager.Instance.GetItem(EItem.MAGNET);
        Assert.Equal(7, magnet.Quantity);
        Assert.True(magnet.IsAvailable());
        Assert.Equal(0, Jetpack.Quantity);
    }

    [Fact]
    public void CitizensSpawnNewOnesFirstAndGainUnlocksWhenCollected()
    {
        Preference.Load();
        // BAKER has been unlocked once, so the first two spawns are MAYOR and NURSE in either
        // order, BAKER comes only after them, and NONE follows once all are out.
        Preference.ActiveProfile.SetValue("SAVED_CITIZENS", new Dictionary<string, object> { ["BAKER"] = new { nbTimesUnlocked = 1 } });
        CitizenManager citizens = CitizenManager.Instance;
        var firstTwo = new[] { citizens.GetAndSpawnRandomCitizen(), citizens.GetAndSpawnRandomCitizen() };
        Assert.Equal(new[] { ECitizen.MAYOR, ECitizen.NURSE }, firstTwo.OrderBy(c => c));
        Assert.Equal(ECitizen.BAKER, citizens.GetAndSpawnRandomCitizen());
        Assert.Equal(ECitizen.NONE, citizens.GetAndSpawnRandomCitizen());

        // A collected citizen counts until UnlockCollectedCitizens turns it into an unlock. Reset
        // clears the count and lets citizens spawn again, and the unlock count is saved.
        citizens.CollectCitizen(ECitizen.MAYOR);
        Assert.Equal(1, citizens.GetCollectedCitizenCount());
        citizens.UnlockCollectedCitizens();
        citizens.Reset();
        Assert.True(citizens.GetCitizen(ECitizen.MAYOR).unlocked);
        Assert.False(citizens.GetCitizen(ECitizen.NURSE).unlocked);
        Assert.Equal(0, citizens.GetCollectedCitizenCount());
        Assert.NotEqual(ECitizen.NONE, citizens.GetAndSpawnRandomCitizen());
        Preference.Load();
        Assert.Equal(1, citizens.GetCitizen(ECitizen.MAYOR).nbTimesUnlocked);
    }

    [Fact]
    public void YearbookEntryShowsSilhouettePictureOrGoldAndCountsToThree()
    {
        Preference.Load();
        CitizenDefinition baker = CitizenManager.Instance.GetCitizen(ECitizen.BAKER);
        var entry = Menu<CitizenYearbookEntry>()[0];
        var picture = Get<UnityEngine.UI.RawImage>(entry, "picture");
        string[] expected = { "BakerSilhouette", "Baker", "Baker", "BakerGold", "BakerGold" };
        // The unlock count picks the picture: 0 gives the silhouette and the lock icon, 1 and 2
        // the plain picture, 3 and above gold. The counter caps at 3, so 5 shows 3/3.
        foreach (int unlocks in new[] { 0, 1, 3, 5 })
        {
            baker.Load(unlocks);
            entry.Citizen = baker;
            Assert.Equal(expected[unlocks > 3 ? 4 : unlocks], picture.texture.name);
            Assert.Equal(unlocks == 0, Get<GameObject>(entry, "lockIcon").activeSelf);
            Assert.Equal(System.Math.Min(unlocks, 3) + "/3", Get<TextMeshProUGUI>(entry, "countText").text);
        }
        Assert.Equal("Citizens/Baker", Get<I2.Loc.Localize>(entry, "nameText").Term);
    }

    [Fact]
    public void AchievementsProgressPerKindCompleteOnceAndToastInTurn()
    {
        // Creating the Universe and running one frame brings up the achievement manager.
        new GameObject("Universe", typeof(Universe));
        Host.Frame();
        var manager = AchievementManager.Instance;
        UAchievement cash = Resources.Load<UAchievement>("Achievements/Cash");
        // 600 toward the goal of 1000 gives 0.6, and cash adds nothing toward Score.
        manager.LogCashCollected(600);
        Assert.Equal(600, manager.GetCurrentGoalCount(cash));
        Assert.Equal(0.6f, manager.GetProgressionPercentage(cash), 3);
        Assert.Equal(0, manager.GetCurrentGoalCount(Resources.Load<UAchievement>("Achievements/Score")));
        var display = Menu<AchievementDisplay>()[0];
        display.Achievement = cash;
        Assert.Equal("600/1000", Get<TextMeshProUGUI>(display, "progression").text);
        Assert.False(Get<GameObject>(display, "checkWrapper").activeSelf);

        var toasts = new List<string>();
        UIManager.OnShowedView += (view, info) => toasts.Add(Get<TextMeshProUGUI>((Component)view, "title").text);
        // 1800 collected caps the count at 1000. The cash and hard Janice achievements both
        // complete, and their toasts show one at a time: one prompt at 3.7 s, still one, then both
        // titles in order by 7.4 s.
        manager.LogCashCollected(600);
        manager.LogUseHardJanice();
        manager.LogCashCollected(600);
        Assert.True(cash.Completed);
        Host.Frame();
        display.RefreshDisplay();
        Assert.Equal("1000/1000", Get<TextMeshProUGUI>(display, "progression").text);
        Assert.Equal("AchievementCompleted", Get<UnityEngine.UI.Image>(display, "frame").overrideSprite.name);

        Host.Frame();
        Assert.Single(UIManager.GetInstances(typeof(AchievementUnlockPrompt)));
        Host.Run(3.7f);
        Assert.Single(UIManager.GetInstances(typeof(AchievementUnlockPrompt)));
        Host.Run(3.7f);
        Assert.Equal(new[] { "Saver", "Hard exit" }, toasts);
        Assert.Null(UIManager.GetInstance<AchievementUnlockPrompt>());
        // The capped count of 1000 survives a reload.
        Preference.Load();
        Assert.Equal(1000, manager.GetCurrentGoalCount(cash));
    }
}
