/// <summary>
/// Volume channels: one for music, one for sound effects.
/// </summary>
public enum e_GameVolumes {
    VOLUME_MUSIC,
    VOLUME_FX
}
