/// <summary>
/// Presence states: in a game, in the app, or offline.
/// </summary>
public enum e_Presence {
    INGAME,
    INAPP,
    OFFLINE
}
