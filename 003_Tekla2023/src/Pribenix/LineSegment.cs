/*
 * A straight segment between two mutable endpoints, carrying a number, a source id and an optional
 * core id. Each transform is applied to both endpoints, and the segment round-trips through an XML
 * element or is built from a split text record.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

internal sealed class LineSegment : Shape
{
	public LineSegment(Point2D P1, Point2D P2, int Number, int sourceID, uint? coreidid = null)
	{
		this.Start = P1;
		this.End = P2;
		this.Number = Number;
		this.sourceID = sourceID;
		this.coreid = coreidid;
	}

	public override string ToString()
	{
		return StringTable.Get(-260632470) + this.Start.X.ToString() + StringTable.Get(-260688065) + this.Start.Y.ToString() + StringTable.Get(-260688065) + this.End.X.ToString() + StringTable.Get(-260688065) + this.End.Y.ToString();
	}

	public override void Translate(Point2D v)
	{
		this.Start += v;
		this.End += v;
	}

	public override void Scale(double factor)
	{
		this.Start *= factor;
		this.End *= factor;
	}

	public override void CollectPoints(BoundingBox box)
	{
		box.Extend(this.Start);
		box.Extend(this.End);
	}

	public override void Lerp(double angle, Point2D point)
	{
		this.Start = this.Start.RotatedAround(angle, point);
		this.End = this.End.RotatedAround(angle, point);
	}

	/// <summary>
	/// Adds one color entry per point, so the two lists stay the same length.
	/// </summary>
	public override void AppendGeometry(ref List<Point2D> Points, ref List<int> Colors, BoundingBox bounds)
	{
		Points.Add(this.Start);
		Points.Add(this.End);
		Colors.Add(this.Number);
		Colors.Add(this.Number);
	}

	/// <summary>
	/// Always reports false, unlike shapes that override this to describe area.
	/// </summary>
	public override bool Is2D
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Index 0 of the split record is skipped; 1 to 4 are coordinates read in the shared number
	/// format, 5 is the number and 6 the source id, parsed with the current culture.
	/// </summary>
	public static LineSegment ParseSegment(string[] coords)
	{
		return new LineSegment(new Point2D(double.Parse(coords[1], NumberFormats.NumberSpecification), double.Parse(coords[2], NumberFormats.NumberSpecification)), new Point2D(double.Parse(coords[3], NumberFormats.NumberSpecification), double.Parse(coords[4], NumberFormats.NumberSpecification)), int.Parse(coords[5]), int.Parse(coords[6]), null);
	}

	/// <summary>
	/// The XElement constructor skips null content, so the source id attribute is written only when
	/// saveColorID is set and the core id only when present.
	/// </summary>
	public override XElement XML(bool saveColorID, int ignoreDigitsafterComma = 5)
	{
		string format = Shape.GetFormat(ignoreDigitsafterComma);
		return new XElement(StringTable.Get(-260624100), new object[]
		{
			new XAttribute(StringTable.Get(-260624117), this.Start.FormatWith(format)),
			new XAttribute(StringTable.Get(-260624073), this.End.FormatWith(format)),
			new XAttribute(StringTable.Get(-260632554), this.Number.ToString()),
			saveColorID ? new XAttribute(StringTable.Get(-260630816), this.sourceID.ToString()) : null,
			(this.coreid != null) ? new XAttribute(StringTable.Get(-260632548), this.coreid.Value) : null
		});
	}

	/// <summary>
	/// The number falls back to 0 when its attribute is missing or unparseable, and the caller's id
	/// becomes the source id. Both point attributes are required: Attribute returns null and Value
	/// then throws.
	/// </summary>
	internal static LineSegment FromXml(XElement element, int id)
	{
		int color = 0;
		if (element.Attribute(StringTable.Get(-260632554)) != null)
		{
			int.TryParse(element.Attribute(StringTable.Get(-260632554)).Value, out color);
		}
		Point2D P = Point2D.Parse(element.Attribute(StringTable.Get(-260624117)).Value);
		Point2D p = Point2D.Parse(element.Attribute(StringTable.Get(-260624073)).Value);
		return new LineSegment(P, p, color, id, null)
		{
			coreid = ((element.Attribute(StringTable.Get(-260632548)) != null) ? new uint?(uint.Parse(element.Attribute(StringTable.Get(-260632548)).Value)) : null)
		};
	}

	/// <summary>
	/// Changed in place by Translate, Scale and Lerp.
	/// </summary>
	public Point2D Start;

	public Point2D End;
}
