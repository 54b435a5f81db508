/// <summary>
/// Stack levels from NONE, value zero, up to HIGH, value three.
/// </summary>
[System.Serializable]
public enum e_EvolutionStack {
    NONE,
    LOW,
    MIDDLE,
    HIGH
}
