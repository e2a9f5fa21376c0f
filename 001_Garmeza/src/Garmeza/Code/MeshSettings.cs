/// <summary>
/// Orientation that a contour is given when it is added to a tessellation:
/// kept as it is (the default) or forced to one turning direction.
/// </summary>
internal enum MeshSettings
{
    Original,
    Clockwise,
    CounterClockwise,
}
