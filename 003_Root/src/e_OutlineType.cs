/// <summary>
/// Outline styles: glow, four colours, and light.
/// </summary>
public enum e_OutlineType {
    Glow,
    Blue,
    Green,
    Pink,
    Red,
    Light
}
