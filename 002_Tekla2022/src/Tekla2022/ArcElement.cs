/*
 * Holds a circular arc as start, end and center points, with a draw order, a depth and an optional
 * color, and translates, scales or rotates all three points together. InitState grows a bounding
 * box by the endpoints plus each quarter-turn extreme (0, 90, 180, 270 degrees) that the arc
 * passes through. CollectEntries flattens the arc into consecutive point pairs, one pair per line
 * segment, and sizes the angular step from the arc's radius relative to that box. ToString, ToArc
 * and MidPoint reuse the same counterclockwise start-to-end angle convention, and the element
 * round-trips through XML attributes or a parsed string array.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

internal sealed class ArcElement : XmlElementBase2
{
	public Point2D StartPoint;

	public Point2D EndPoint;

	public Point2D Center;

	/// <summary>
	/// A null color means ToElement writes no color attribute.
	/// </summary>
	public ArcElement(Point2D start, Point2D end, Point2D center, int order, int depth, uint? color = default(uint?))
	{
		this.StartPoint = start;
		this.EndPoint = end;
		this.Center = center;
		this.Order = order;
		this.Depth = depth;
		this.OptionalColor = color;
	}

	public override void ApplyEntry(Point2D offset)
	{
		this.StartPoint += offset;
		this.EndPoint += offset;
		this.Center += offset;
	}

	public override void ApplyScalar(double factor)
	{
		this.StartPoint *= factor;
		this.EndPoint *= factor;
		this.Center *= factor;
	}

	/// <summary>
	/// The radius is taken from the start point only. The axis extremes are tested on the swept
	/// range, so a short arc adds only the extremes it actually covers.
	/// </summary>
	public override void InitState(BoundingBox3 bounds)
	{
		bounds.Extend(this.StartPoint);
		bounds.Extend(this.EndPoint);
		Point2D radiusVector = this.StartPoint - this.Center;
		double radius = radiusVector.Length();
		double startAngle = this.GetAngle(this.StartPoint);
		double endAngle = this.GetAngle(this.EndPoint);
		// The sign of the z component of the cross product of start and end, both taken relative
		// to MidPoint, decides whether the two angles are swapped before the sweep is measured.
		bool flag = Vector32.Cross(new Vector32(this.StartPoint.X - this.MidPoint().X, this.StartPoint.Y - this.MidPoint().Y, 0.0), new Vector32(this.EndPoint.X - this.MidPoint().X, this.EndPoint.Y - this.MidPoint().Y, 0.0)).Z > 0.0;
		if (flag)
		{
			double swap = startAngle;
			startAngle = endAngle;
			endAngle = swap;
		}
		// The sweep is normalized to the range [0, 2π). For example, a start of 350° and an end of
		// 10° gives (10 − 350 + 360) % 360 = 20°.
		double sweep = (endAngle - startAngle + 6.283185307179586) % 6.283185307179586;
		// Equal endpoints would otherwise give a zero sweep, so they are treated as a full circle
		// and all four extremes are added.
		bool flag2 = this.StartPoint == this.EndPoint;
		if (flag2)
		{
			sweep = 6.283185307179586;
		}
		for (double angle = 0.0; angle < 6.283185307179586; angle += 1.5707963267948966)
		{
			// For example, with a start of 80° and a sweep of 20°, the 90° extreme gives (90 − 80
			// + 360) % 360 = 10 ≤ 20, so the point at Center + (0, radius) is added.
			bool flag3 = (angle - startAngle + 6.283185307179586) % 6.283185307179586 <= sweep;
			if (flag3)
			{
				bounds.Extend(this.Center + new Point2D(radius * Math.Cos(angle), radius * Math.Sin(angle)));
			}
		}
	}

	/// <summary>
	/// The same angle and pivot are applied to all three points, so the arc keeps its shape and
	/// radius.
	/// </summary>
	public override void __n54f0d3b6561265d45fcde241(double angle, Point2D pivot)
	{
		this.StartPoint = this.StartPoint.RotatedAround(angle, pivot);
		this.EndPoint = this.EndPoint.RotatedAround(angle, pivot);
		this.Center = this.Center.RotatedAround(angle, pivot);
	}

	public override bool IsReady()
	{
		return false;
	}

	/// <summary>
	/// Returns the direction from Center to the point as an angle in [0, 2π). If the dot check
	/// fails, the angle is turned by half a turn.
	/// </summary>
	private double GetAngle(Point2D point)
	{
		Point2D direction = point - this.Center;
		direction.Normalize();
		double angle = (Math.Atan2(direction.Y, direction.X) + 6.283185307179586) % 6.283185307179586;
		bool flag = Point2D.Dot(direction, new Point2D(Math.Cos(angle), Math.Sin(angle))) > 0.0;
		double result;
		if (flag)
		{
			result = angle;
		}
		else
		{
			result = (angle + 3.141592653589793) % 6.283185307179586;
		}
		return result;
	}

	/// <summary>
	/// CollectEntries is called here without bounds, so the default 0.15 rad step is used. Each
	/// point pair becomes four coordinates in the output.
	/// </summary>
	public override string ToString()
	{
		List<Point2D> list = new List<Point2D>();
		List<int> list2 = new List<int>();
		this.CollectEntries(ref list, ref list2, null);
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < list.Count; i += 2)
		{
			stringBuilder.Append(StringPool.GetString(744472998) + list[i].X + StringPool.GetString(744417011) + list[i].Y + StringPool.GetString(744417011) + list[i + 1].X + StringPool.GetString(744417011) + list[i + 1].Y + StringPool.GetString(744417011));
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// parts[0] is not read. Indices 1–6 hold the start, end and center coordinates, parsed with
	/// the invariant culture, and 7–8 hold order and depth. The color stays unset, and fewer than
	/// nine entries throws.
	/// </summary>
	public static ArcElement FromStringArray(string[] parts)
	{
		return new ArcElement(new Point2D(double.Parse(parts[1], Culture.Invariant), double.Parse(parts[2], Culture.Invariant)), new Point2D(double.Parse(parts[3], Culture.Invariant), double.Parse(parts[4], Culture.Invariant)), new Point2D(double.Parse(parts[5], Culture.Invariant), double.Parse(parts[6], Culture.Invariant)), int.Parse(parts[7]), int.Parse(parts[8]), null);
	}

	/// <summary>
	/// Depth and color attributes are passed as null when omitted, and LINQ to XML skips null
	/// content.
	/// </summary>
	public override XElement ToElement(bool includeDepth, int precision = 5)
	{
		string format = XmlElementBase2.MakeIndent(precision);
		return new XElement(StringPool.GetString(744472614), new object[]
		{
			new XAttribute(StringPool.GetString(744480967), this.StartPoint.Format(format)),
			new XAttribute(StringPool.GetString(744481019), this.EndPoint.Format(format)),
			new XAttribute(StringPool.GetString(744390041), this.Center.Format(format)),
			new XAttribute(StringPool.GetString(744473050), this.Order.ToString()),
			includeDepth ? new XAttribute(StringPool.GetString(744474412), this.Depth.ToString()) : null,
			this.OptionalColor.HasValue ? new XAttribute(StringPool.GetString(744473040), this.OptionalColor.Value) : null
		});
	}

	internal static ArcElement FromXml4(XElement element, int depth)
	{
		// The order stays 0 when its attribute is missing or fails to parse. Depth comes from the
		// caller, and a missing point attribute throws. The color uses uint.Parse, so a malformed
		// color throws instead of being ignored.
		int order = 0;
		bool flag = element.Attribute(StringPool.GetString(744473050)) != null;
		if (flag)
		{
			int.TryParse(element.Attribute(StringPool.GetString(744473050)).Value, out order);
		}
		ArcElement arc = new ArcElement(Point2D.Parse(element.Attribute(StringPool.GetString(744480967)).Value), Point2D.Parse(element.Attribute(StringPool.GetString(744481019)).Value), Point2D.Parse(element.Attribute(StringPool.GetString(744390041)).Value), order, depth, null);
		bool flag2 = element.Attribute(StringPool.GetString(744473040)) != null;
		if (flag2)
		{
            arc.OptionalColor = uint.Parse(element.Attribute(StringPool.GetString(744473040)).Value);
		}
		return arc;
	}

	/// <summary>
	/// Emits segments as consecutive point pairs and adds two order entries per segment, so orders
	/// stays index-aligned with points.
	/// </summary>
	public override void CollectEntries(ref List<Point2D> points, ref List<int> orders, BoundingBox3 bounds)
	{
		Point2D startVector = this.StartPoint - this.Center;
		Point2D endVector = this.EndPoint - this.Center;
		Point2D current = startVector;
		double startAngle = Math.Atan2(startVector.Y, startVector.X);
		double endAngle = Math.Atan2(endVector.Y, endVector.X);
		double radius = (startVector.Length() + endVector.Length()) * 0.5;
		double angle = startAngle;
		double step = 0.15000000596046448;
		// When the end angle is not greater than the start, a full turn is added so the walk runs
		// counterclockwise. Equal endpoints with a positive radius therefore give a full circle. A
		// zero radius skips the wrap, so the loop emits nothing.
		bool flag = startAngle >= endAngle;
		if (flag)
		{
			if (radius > 0.0)
			{
				endAngle += 6.2831854820251465;
			}
		}
		bool flag2 = bounds != null;
		if (flag2)
		{
			Point2D size = bounds.Max - bounds.Min;
			double extent = Math.Max(size.X, size.Y);
			// For arcs larger than 2% of the box extent, the step is the angle whose chord
			// deviates at most 0.01 from the arc, capped at 0.05. For example, r = 1 gives
			// acos(2·0.99² − 1) ≈ 0.283, so 0.05 is used.
			bool flag3 = radius > extent * 0.02;
			if (flag3)
			{
				double tolerance = 0.01;
				bool flag4 = tolerance < radius;
				if (flag4)
				{
					step = Math.Min(0.05, Math.Acos(2.0 * (radius - tolerance) * (radius - tolerance) / (radius * radius) - 1.0));
				}
			}
			else
			{
				// Arcs smaller than 0.1% of the extent use a coarser 0.3 rad step.
				bool flag5 = radius < extent * 0.001;
				if (flag5)
				{
					step = 0.30000001192092896;
				}
			}
		}
		// Each iteration emits one segment from the current point to the next one. The last
		// segment snaps to endVector, so the output ends exactly at EndPoint even when the step
		// does not divide the sweep. Intermediate points are rounded through float.
		while (angle < endAngle)
		{
			orders.Add(this.Order);
			orders.Add(this.Order);
			points.Add(this.Center + current);
			angle += step;
			bool flag6 = angle < endAngle;
			if (flag6)
			{
				current.X = (float)(Math.Cos(angle) * radius);
				current.Y = (float)(Math.Sin(angle) * radius);
			}
			else
			{
				current = endVector;
			}
			points.Add(this.Center + current);
		}
	}

	/// <summary>
	/// Returns the point halfway along the counterclockwise sweep. For example, a start at 0° and
	/// an end at 90° gives 45°, while a start at 90° and an end at 0° moves the end to 360° and
	/// gives 225°.
	/// </summary>
	public Point2D MidPoint()
	{
		Point2D startVector = this.StartPoint - this.Center;
		Point2D endVector = this.EndPoint - this.Center;
		double startAngle = Math.Atan2(startVector.Y, startVector.X);
		double endAngle = Math.Atan2(endVector.Y, endVector.X);
		double radius = (startVector.Length() + endVector.Length()) * 0.5;
		bool flag = startAngle >= endAngle;
		if (flag)
		{
			endAngle += 6.283185307179586;
		}
		double midAngle = (startAngle + endAngle) / 2.0;
		return this.Center + new Point2D(Math.Cos(midAngle) * radius, Math.Sin(midAngle) * radius);
	}

	/// <summary>
	/// Builds an EllipticArc with equal radii (the average of both endpoint distances), zero
	/// rotation, and the same wrapped angles as MidPoint.
	/// </summary>
	public EllipticArc ToArc()
	{
		Point2D startVector = this.StartPoint - this.Center;
		Point2D endVector = this.EndPoint - this.Center;
		double radius = (startVector.Length() + endVector.Length()) * 0.5;
		double startAngle = Math.Atan2(startVector.Y, startVector.X);
		double endAngle = Math.Atan2(endVector.Y, endVector.X);
		bool flag = startAngle >= endAngle;
		if (flag)
		{
			endAngle += 6.2831854820251465;
		}
		return new EllipticArc(this.Center, 0.0, radius, radius, startAngle, endAngle, this.Order, this.Depth);
	}
}
