/// <summary>
/// Shapes an anchor can take: cube, rectangle or sphere.
/// </summary>
public enum e_AnchorType {
    Cube,
    Rectangle,
    Sphere
}
