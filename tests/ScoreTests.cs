/*
 * Checks that the score and currency displays mirror ScoreManager's static values as they change,
 * that GachaToken is held between 0 and 999, that a quantity display follows only its current
 * item, and that the best score and currencies round-trip through Preference saves. Every display
 * is built by Display, which wires its label before the component is activated.
 */
using TMPro;
using UnityEngine;
using Xunit;

// The score and currencies, their saves and their displays.
public class ScoreTests : TestBase
{
    /// <summary>
    /// Builds the display inactive and sets its private quantityLabel first, so whatever runs on
    /// activation already has the label to write to.
    /// </summary>
    static T Display<T>() where T : QuantityDisplay
    {
        GameObject go = Inactive(typeof(T).Name, typeof(TextMeshProUGUI), typeof(T));
        Set(go.GetComponent<T>(), "quantityLabel", go.GetComponent<TextMeshProUGUI>());
        go.SetActive(true);
        return go.GetComponent<T>();
    }

    static string Text(Component display) { return display.GetComponent<TextMeshProUGUI>().text; }

    [Fact]
    public void DisplaysShowTheirValueFollowItAndStopOnceDestroyed()
    {
        // Reloads the stored values so the displays start from the saved state.
        Preference.Load();
        ScoreManager.Cash = 0;
        ScoreManager.CurrentCash = 40;
        var cash = Display<CashDisplay>();
        var current = Display<CurrentCashDisplay>();
        var tokens = Display<GachaTokenDisplay>();
        var spray = Display<HairsprayCountDisplay>();
        var quantity = Display<ItemQuantityDisplay>();
        Assert.Equal("0", Text(cash));
        Assert.Equal("40", Text(current));
        Assert.Equal("3", Text(spray));
        ScoreManager.Cash = 1250;
        Assert.Equal("1250", Text(cash));
        ScoreManager.GachaToken = 1200;
        // 1200 is clamped down to 999, and below, -5 is clamped up to 0.
        Assert.Equal(999, ScoreManager.GachaToken);
        Assert.Equal("999", Text(tokens));
        ScoreManager.GachaToken = -5;
        Assert.Equal("0", Text(tokens));

        Item jetpack = InventoryManager.Instance.GetItem(EItem.JETPACK), magnet = InventoryManager.Instance.GetItem(EItem.MAGNET);
        quantity.Item = magnet;
        // Switching from magnet to jetpack must drop the magnet: its later change to 2 leaves the
        // label at 4.
        quantity.Item = jetpack;
        Assert.Equal("3", Text(quantity));
        jetpack.Quantity = 4;
        magnet.Quantity = 2;
        Assert.Equal("4", Text(quantity));
        // The spray count follows the jetpack's quantity, 3 before and 4 after.
        Assert.Equal("4", Text(spray));

        // The label outlives the display destroyed under it.
        TextMeshProUGUI label = cash.GetComponent<TextMeshProUGUI>();
        Object.Destroy(cash);
        // Destroy takes effect at the end of a frame, so a frame runs before Cash changes.
        Host.Frame();
        ScoreManager.Cash = 7;
        Assert.Equal("1250", label.text);
    }

    [Fact]
    public void BestScoreIsSavedOnlyWhenBeatenAndCurrencyIsSavedAndLoadedBack()
    {
        // Touching the Universe instance makes sure it exists before the saves are loaded.
        Manager<Universe>.Instance.GetType();
        Preference.Load();
        ScoreManager.Score = 0;
        var score = Display<ScoreDisplay>();
        ScoreManager.Score = 300;
        // Dropping to 100 after 300 keeps the best at 300, which the reload below reads back from
        // the save.
        ScoreManager.Score = 100;
        Assert.Equal("100", Text(score));
        Preference.Load();
        Assert.Equal(300, ScoreManager.BestScore);

        ScoreManager.Cash = 120;
        ScoreManager.GachaToken = 4;
        Manager<ScoreManager>.Instance.SaveCurrency();
        ScoreManager.Cash = 0;
        ScoreManager.GachaToken = 0;
        int loaded = 0;
        GenericEventHandler count = () => loaded++;
        ScoreManager.OnCurrencyLoaded += count;
        Preference.Load();
        // Unsubscribed so the counter covers only this one load.
        ScoreManager.OnCurrencyLoaded -= count;
        Assert.Equal(120, ScoreManager.Cash);
        Assert.Equal(4, ScoreManager.GachaToken);
        Assert.Equal(1, loaded);
    }
}
