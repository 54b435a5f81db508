/// <summary>
/// Button colour styles: blue, green, red or dark.
/// </summary>
public enum e_ButtonType {
    Blue,
    Green,
    Red,
    Dark
}
