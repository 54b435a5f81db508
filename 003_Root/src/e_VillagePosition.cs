/// <summary>
/// Village positions: NONE or one of four directions.
/// </summary>
public enum e_VillagePosition {
    NONE,
    DOWN,
    UP,
    LEFT,
    RIGHT
}
