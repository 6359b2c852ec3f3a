/// <summary>
/// The console level a message is written at.
/// </summary>
public enum DebugType
{
    Log,
    Warning,
    Error
}
