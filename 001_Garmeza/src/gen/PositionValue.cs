/*
 * Single 2D point element of a form: it translates, scales and rotates its coordinate in place,
 * adds that point to layout bounds, and serializes to and from an XML element whose coordinate
 * attribute ToXml and FromElement look up under the same resource key.
 */
using System.Collections.Generic;
using System.Xml.Linq;

internal sealed class PositionValue : FormElement
{
	public Vector2D Coordinate;

	public PositionValue(Vector2D coordinate)
	{
		Coordinate = coordinate;
	}

	public override string ToString()
	{
		// Both numbers use double.ToString(), so the output follows the current culture's number
		// format.
		return ResourceStrings.LookupString(-337312362) + Coordinate.X.ToString() + ResourceStrings.LookupString(-337367599) + Coordinate.Y.ToString();
	}

	public override void AddAssembly(Vector2D offset)
	{
		Coordinate += offset;
	}

	public override void SetScale(double factor)
	{
		Coordinate *= factor;
	}

	public override void ScaleAssembly(double angle, Vector2D center)
	{
		// Rotates the coordinate by angle about center.
		Coordinate = Coordinate.RotatedAround(angle, center);
	}

	public override void CalculateLayout(BoundingBox2 bounds)
	{
		bounds.Include(Coordinate);
	}

	public override void CollectItems(ref List<Vector2D> points, ref List<int> indices, BoundingBox2 bounds)
	{
	}

	public override XElement ToXml(bool includeOrder, int indent = 5)
	{
		string format = FormElement.BuildIndent(indent);
		// The order attribute is added only when includeOrder is set; XElement ignores null
		// content otherwise.
		return new XElement(ResourceStrings.LookupString(-337312378), new XAttribute(ResourceStrings.LookupString(-337323574), Coordinate.ToString3(format)), includeOrder ? new XAttribute(ResourceStrings.LookupString(-337310663), Order.ToString()) : null);
	}

	public override bool IsValid()
	{
		return false;
	}

	internal static PositionValue FromElement(XElement element)
	{
		// If the attribute is missing, Attribute returns null and reading Value throws
		// NullReferenceException.
		return new PositionValue(Vector2D.Parse(element.Attribute(ResourceStrings.LookupString(-337323574)).Value));
	}
}
