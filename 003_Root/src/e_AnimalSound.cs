/// <summary>
/// Animal sound keys, in the same order as the first seven e_CardType values.
/// </summary>
[System.Serializable]
public enum e_AnimalSound
{
    Bouc,
    Loup,
    Lynx,
    Ours,
    Renard,
    Sanglier,
    Blaireau
}
