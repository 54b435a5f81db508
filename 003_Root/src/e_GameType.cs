/// <summary>
/// Game modes: Classic, Allegiance and Union.
/// </summary>
public enum e_GameType {
    Classic,
    Allegiance,
    Union
}
