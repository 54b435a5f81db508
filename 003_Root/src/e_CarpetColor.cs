/// <summary>
/// Four carpet colours, with GREEN as the zero value.
/// </summary>
[System.Serializable]
public enum e_CarpetColor
{
    GREEN,
    PURPLE,
    BLUE,
    BROWN
}
