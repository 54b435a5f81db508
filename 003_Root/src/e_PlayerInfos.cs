/// <summary>
/// Player progress counters that UpdateAchAmount shows against fixed targets.
/// </summary>
public enum e_PlayerInfos {
    INFOS_GAME_PLAYED,
    INFOS_SOLO_WIN,
    INFOS_ONLINE_WIN,
    INFOS_ONLINE_SCORE
}
