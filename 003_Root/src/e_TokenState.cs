/// <summary>
/// Token states: none, selected, protected, or a good or bad action.
/// </summary>
public enum e_TokenState {
    NONE,
    SELECTED,
    PROTECTED,
    ACTION_GOOD,
    ACTION_BAD
}
