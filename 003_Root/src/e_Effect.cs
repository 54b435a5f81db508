/// <summary>
/// The seven card kinds, then NoEffect, then two further effects.
/// </summary>
[System.Serializable]
public enum e_Effect
{
    Bouc,
    Loup,
    Lynx,
    Ours,
    Renard,
    Sanglier,
    Blaireau,
    NoEffect,
    Chouette,
    Moufette
}
