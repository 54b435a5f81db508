/// <summary>
/// Keys for stored game flags; TUTORIAL_COMPLETE is saved by the tutorial manager.
/// </summary>
public enum e_GameInformations
{
    USE_EXTENSION,
    USE_HARD_IA,
    ALREADY_LAUCNCH,
    ALTERNATE_PORTRAIT,
    TUTORIAL_COMPLETE,
}
