/// <summary>
/// The item kinds an Item asset names in its ItemType field.
/// </summary>
public enum EItem {
    JETPACK,
    MAGNET
}
