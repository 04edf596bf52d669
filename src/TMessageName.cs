/// <summary>
/// Names of the dialogs that the host's message command opens.
/// </summary>
public enum TMessageName
{
    ExitGame,
    IGM_ExitToMap,
    IGM_Replay,
    IGM_ExitToMenu,
    DeleteProfile,
    ProfilesCount,
    ProfileName,
    ProfileEmpty,
    NoProfiles
}
