/// <summary>
/// Button size letters B through H, as values zero to six.
/// </summary>
[System.Serializable]
public enum e_ButtonSize
{ 
    B,
    C,
    D,
    E,
    F,
    G,
    H
}
