/// <summary>
/// Citizen kinds, with NONE as the value that names no citizen.
/// </summary>
public enum ECitizen {
    NONE,
    BAKER,
    MAYOR,
    NURSE
}
