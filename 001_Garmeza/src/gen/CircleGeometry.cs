/// <summary>
/// Circle shape built from a basis and a radius: either constructor passes the basis and tolerance
/// to ShapeBase and stores the radius, and the two overrides give the base class the Circle camera
/// kind and a resource-table type name.
/// </summary>
internal sealed class CircleGeometry : ShapeBase
{
	public double Radius;

	public CircleGeometry(Vector3D origin, Vector3D xAxis, Vector3D yAxis, double? tolerance, double radius)
		: base(origin, xAxis, yAxis, tolerance)
	{
		Radius = radius;
		Tolerance = tolerance;
	}

	public CircleGeometry(CoordinateBasis basis, double? tolerance, double radius)
		: base(basis, tolerance)
	{
		Radius = radius;
		Tolerance = tolerance;
	}

	protected override CameraKind GetCameraKind()
	{
		return CameraKind.Circle;
	}

	protected override string GetTypeName()
	{
		return ResourceStrings.LookupString(-337364404);
	}
}
