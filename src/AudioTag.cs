/// <summary>
/// Keys that AudioManager.Play looks up in the AudioContainer's AllAudio dictionary.
/// </summary>
public enum AudioTag {
    MUSIC_Menu,
    SFX_ButtonAppear,
    SFX_CitizenCollect,
    SFX_CollectGachaCoin,
    SFX_CollectGeneric,
    SFX_GachaLand,
    SFX_GachaUse,
    SFX_Janice,
    SFX_TaskCompleted
}
