/// <summary>
/// Geometry layer that keeps the Tekla drawing View it came from and passes all other layer data to
/// GeoLayer.
/// </summary>
public sealed class DrawingPartItem : GeoLayer
{
	public Tekla.Structures.Drawing.View drawingView;

	public DrawingPartItem(string name, string identifier, BoundingBox2 bounds, Vector3D origin, Vector3D xDirection, Vector3D yDirection, double? scale, Tekla.Structures.Drawing.View view, string path, string type)
		: base(name, identifier, bounds, origin, xDirection, yDirection, scale, path, type)
	{
		this.drawingView = view;
	}
}
