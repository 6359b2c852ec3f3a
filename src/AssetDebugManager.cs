/// <summary>
/// Adds no members of its own; it is only a Manager subclass parameterized on its own type.
/// </summary>
public class AssetDebugManager : Manager<AssetDebugManager> {}
