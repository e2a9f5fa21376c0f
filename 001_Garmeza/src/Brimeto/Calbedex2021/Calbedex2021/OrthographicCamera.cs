/*
 * Camera shape with an orthographic projection. It is a ShapeBase built from an origin and axes or
 * from a basis, plus a strictly positive view-to-world scale that BoxCommentLocationBuilder2
 * copies into a comment location.
 */
using System;

internal sealed class OrthographicCamera : ShapeBase
{
	public double ViewToWorldScale;

	protected override CameraKind GetCameraKind()
	{
		return CameraKind.Orthographic;
	}

	protected override string GetTypeName()
	{
		return ResourceStrings.LookupString(-337364375);
	}

	public OrthographicCamera(Vector3D origin, Vector3D xAxis, Vector3D yAxis, double? tolerance, double viewToWorldScale)
		: base(origin, xAxis, yAxis, tolerance)
	{
		// A zero or negative scale throws, and the base constructor has already run by that point.
		if (viewToWorldScale <= 0.0)
		{
			throw new System.ArgumentException(ResourceStrings.LookupString(-337364455));
		}
		ViewToWorldScale = viewToWorldScale;
	}

	public OrthographicCamera(CoordinateBasis basis, double? tolerance, double viewToWorldScale)
		: base(basis, tolerance)
	{
		if (viewToWorldScale <= 0.0)
		{
			throw new System.ArgumentException(ResourceStrings.LookupString(-337364455));
		}
		ViewToWorldScale = viewToWorldScale;
	}
}
