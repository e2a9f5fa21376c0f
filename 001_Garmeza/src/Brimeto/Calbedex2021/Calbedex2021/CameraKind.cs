/// <summary>
/// The kind of camera (projection) of a view geometry.
/// </summary>
public enum CameraKind
{
	Orthographic,
	Circle
}
