/*
 * Represents a 2D segment with an order, a depth and an optional colour, and carries it through
 * translation, scaling, rotation, bounds growth and text or XML round trips. FromFields and
 * FromXml7 build instances. ToElement writes the start, end, order and colour attributes that
 * FromXml7 reads back, while FromXml7 takes depth as a parameter instead of reading it from the
 * element.
 */
using System.Collections.Generic;
using System.Xml.Linq;

internal sealed class Segment : XmlElementBase2
{
	public Point2D Start;

	public Point2D End;

	public Segment(Point2D start, Point2D end, int order, int depth, uint? color = default(uint?))
	{
		Start = start;
		End = end;
		Order = order;
		Depth = depth;
		OptionalColor = color;
	}

	public override string ToString()
	{
		string[] parts = new string[8];
		parts[0] = StringPool.GetString(744472998);
		parts[1] = Start.X.ToString();
		parts[2] = StringPool.GetString(744417011);
		parts[3] = Start.Y.ToString();
		parts[4] = StringPool.GetString(744417011);
		parts[5] = End.X.ToString();
		parts[6] = StringPool.GetString(744417011);
		parts[7] = End.Y.ToString();
		return string.Concat(parts);
	}

	public override void ApplyEntry(Point2D offset)
	{
		Start += offset;
		End += offset;
	}

	public override void ApplyScalar(double factor)
	{
		Start *= factor;
		End *= factor;
	}

	public override void InitState(BoundingBox3 bounds)
	{
		bounds.Extend(Start);
		bounds.Extend(End);
	}

	public override void __n54f0d3b6561265d45fcde241(double angle, Point2D center)
	{
		Start = Start.RotatedAround(angle, center);
		End = End.RotatedAround(angle, center);
	}

	public override bool IsReady()
	{
		return false;
	}

	public override void CollectEntries(ref List<Point2D> points, ref List<int> orders, BoundingBox3 bounds)
	{
		// Order is added once per point, so orders stays index-aligned with points.
		points.Add(Start);
		points.Add(End);
		orders.Add(Order);
		orders.Add(Order);
	}

	public static Segment FromFields(string[] fields)
	{
		// Fields 1 to 6 hold start x, start y, end x, end y, order and depth, and field 0 is not
		// read. Coordinates are parsed with Culture.Invariant, but the two integers use the
		// current culture.
		Point2D start = new Point2D(double.Parse(fields[1], Culture.Invariant), double.Parse(fields[2], Culture.Invariant));
		Point2D end = new Point2D(double.Parse(fields[3], Culture.Invariant), double.Parse(fields[4], Culture.Invariant));
		return new Segment(start, end, int.Parse(fields[5]), int.Parse(fields[6]), null);
	}

	public override XElement ToElement(bool includeDepth, int decimals = 5)
	{
		string format = XmlElementBase2.MakeIndent(decimals);
		// XElement ignores null attribute arguments, so depth is written only when includeDepth is
		// true and colour only when it is set.
		return new XElement(StringPool.GetString(744480976), new XAttribute(StringPool.GetString(744480967), Start.Format(format)), new XAttribute(StringPool.GetString(744481019), End.Format(format)), new XAttribute(StringPool.GetString(744473050), Order.ToString()), includeDepth ? new XAttribute(StringPool.GetString(744474412), Depth.ToString()) : null, OptionalColor.HasValue ? new XAttribute(StringPool.GetString(744473040), OptionalColor.Value) : null);
	}

	internal static Segment FromXml7(XElement element, int depth)
	{
		int order = 0;
		// Order falls back to 0 when the attribute is missing or not an integer; start and end
		// have no such fallback.
		if (element.Attribute(StringPool.GetString(744473050)) != null)
		{
			int.TryParse(element.Attribute(StringPool.GetString(744473050)).Value, out order);
		}
		Segment segment = new Segment(Point2D.Parse(element.Attribute(StringPool.GetString(744480967)).Value), Point2D.Parse(element.Attribute(StringPool.GetString(744481019)).Value), order, depth, null);
		if (element.Attribute(StringPool.GetString(744473040)) != null)
		{
			segment.OptionalColor = uint.Parse(element.Attribute(StringPool.GetString(744473040)).Value);
		}
		return segment;
	}
}
