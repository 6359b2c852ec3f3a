using UI;

/// <summary>
/// The shop: a tile for each item and the player's cash; back goes home.
/// </summary>
public class ShopScreen : View
{
    public override void Back()
    {
        UIManager.ShowView<HomeScreen>(ViewLayers.Main);
    }
}
