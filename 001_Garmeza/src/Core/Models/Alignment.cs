/// <summary>
/// Horizontal alignment (AlignmentMapper maps it to the service's Category).
/// </summary>
public enum Alignment {
    Left,
    Center,
    Right
}
