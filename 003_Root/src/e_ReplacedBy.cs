/// <summary>
/// What replaced a player in OnPlayerReplaced: a robot or a human.
/// </summary>
public enum e_ReplacedBy {
    ROBOT,
    HUMAN
}
