/// <summary>
/// Medal tiers from Gold down to Iron.
/// </summary>
public enum e_MedalType {
    Gold,
    Silver,
    Copper,
    Iron
}
