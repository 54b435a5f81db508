/// <summary>
/// Card kinds; NoType is the default card in tutorial action reports.
/// </summary>
[System.Serializable]
public enum e_CardType {
    Bouc,
    Loup,
    Lynx,
    Ours,
    Renard,
    Sanglier,
    Blaireau,
    NoType
}
