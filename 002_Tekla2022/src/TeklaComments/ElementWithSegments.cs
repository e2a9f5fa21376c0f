/*
 * A scaled drawing item that carries a list of segments, each with its own origin, two axes and a
 * start and end point, and writes them to XML for PDF output. The constructor keeps the hash as
 * Heading and marks the item hidden. GetSegmentCoordinates converts a position from feet to
 * meters, reorders its axes and projects it onto a segment's axes to give local 2D coordinates.
 * ToXmlForPdf extends the base element with a heading attribute and one child per segment.
 * XmlSegment.FromXml reads those segment attributes back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class ElementWithSegments : ScaledDrawingItem
{
	public ElementWithSegments(string repoId, string repoName, BoundingBox3 bounds, Vector32 origin, Vector32 xDir, Vector32 zDir, double? cnvFactor, string hash, string path)
		: base(repoId, repoName, bounds, origin, xDir, zDir, cnvFactor)
	{
		this.Heading = hash;
		this.reference = StringPool.GetString(744387757);
		this.hidden = true;
		this.owner = path;
	}

	public override string GetElementName()
	{
		return StringPool.GetString(744384548);
	}

	public Point2D GetSegmentCoordinates(Vector32 position, ElementWithSegments.XmlSegment selRoom)
	{
		Vector32 bimVector = UnitConversion.FeetToMetersVector(position);
		// Components are rotated, so (x, y, z) becomes (y, z, x); for example, (1, 2, 3) becomes
		// (2, 3, 1). The segment origin is subtracted only after this reordering.
		bimVector = new Vector32(bimVector.Y, bimVector.Z, bimVector.X);
		bimVector -= selRoom.Origin;
		// Each coordinate is divided by the axis's squared length, so a non-unit axis yields
		// coordinates in units of that axis. For example, axis (2,0,0) and relative point (4,0,0)
		// give 8 / 4 = 2. A zero-length axis gives NaN or infinity, not an exception.
		return new Point2D(selRoom.AxisX.Dot(bimVector) / selRoom.AxisX.Dot(selRoom.AxisX), selRoom.AxisY.Dot(bimVector) / selRoom.AxisY.Dot(selRoom.AxisY));
	}

	public Point2D GetSegmentCoordinatesLoose(Vector32 position, ElementWithSegments.XmlSegment selRoom)
	{
		// Performs the same projection as GetSegmentCoordinates, only split into separate steps.
		Vector32 bimVector = UnitConversion.FeetToMetersVector(position);
		bimVector = new Vector32(bimVector.Y, bimVector.Z, bimVector.X);
		bimVector -= selRoom.Origin;
		double value = selRoom.AxisX.Dot(bimVector) / selRoom.AxisX.Dot(selRoom.AxisX);
		double value2 = selRoom.AxisY.Dot(bimVector) / selRoom.AxisY.Dot(selRoom.AxisY);
		return new Point2D(value, value2);
	}

	public override XElement ToXmlForPdf(Vector32 offset)
	{
		XElement xelement = base.ToXmlForPdf(offset);
		xelement.SetAttributeValue(StringPool.GetString(744387745), StringPool.GetString(744387793));
		xelement.SetAttributeValue(StringPool.GetString(744387780), Formatter.fit(this.Heading, StringPool.GetString(744416922)));
		// Segment children are appended in list order after the base attributes.
		using (List<ElementWithSegments.XmlSegment>.Enumerator enumerator = this.Segments.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ElementWithSegments.XmlSegment item = enumerator.Current;
				xelement.Add(item.ToXml(offset));
			}
		}
		return xelement;
	}

	public string Heading;

	public List<ElementWithSegments.XmlSegment> Segments = new List<ElementWithSegments.XmlSegment>();

	public sealed class XmlSegment
	{
		public double ComputeArea()
		{
			// Returns a signed product, so the area is negative when the end lies before the start
			// on exactly one axis. For example, start (1,1) and end (3,4) give 2 * 3 = 6.
			return (this.EndPoint.X - this.StartPoint.X) * (this.EndPoint.Y - this.StartPoint.Y);
		}

		public XElement ToXml(Vector32 offset)
		{
			XElement xelement = new XElement(StringPool.GetString(744387701));
			xelement.SetAttributeValue(StringPool.GetString(744387684), UnitConversion.FormatPoint2D(this.StartPoint));
			xelement.SetAttributeValue(StringPool.GetString(744387738), UnitConversion.FormatPoint2D(this.EndPoint));
			xelement.SetAttributeValue(StringPool.GetString(744419172), Formatter.fit(this.Category, StringPool.GetString(744416922)));
			xelement.SetAttributeValue(StringPool.GetString(744384664), this.Name);
			// A blank description is omitted, and FromXml turns a missing description into null.
			if (!string.IsNullOrWhiteSpace(this.Description))
			{
				xelement.SetAttributeValue(StringPool.GetString(744384890), this.Description);
			}
			// The offset's XYZ part is added to Origin on output, and FromXml subtracts the offset
			// it is given.
			xelement.SetAttributeValue(StringPool.GetString(744384777), UnitConversion.FormatVector(this.Origin + offset.XYZ));
			xelement.SetAttributeValue(StringPool.GetString(744387728), UnitConversion.FormatVector(this.AxisX));
			xelement.SetAttributeValue(StringPool.GetString(744387719), UnitConversion.FormatVector(this.AxisY));
			// The flag is written only when true. FromXml treats the attribute's presence as true
			// and ignores its value.
			if (this.IsFlagged)
			{
				xelement.SetAttributeValue(StringPool.GetString(744387770), this.IsFlagged);
			}
			return xelement;
		}

		public static ElementWithSegments.XmlSegment FromXml(XElement xel, Vector32 offset)
		{
			// Each attribute holds space-separated numbers parsed with the invariant culture.
			// Points use the first two numbers and vectors the first three. A missing attribute
			// throws a NullReferenceException, and too few numbers throw on indexing.
			List<double> list = (from pdf in xel.Attribute(StringPool.GetString(744387684)).Value.Split(new char[]
			{
				' '
			})
			select double.Parse(pdf, global::System.Globalization.CultureInfo.InvariantCulture)).ToList<double>();
			Point2D start = new Point2D(list[0], list[1]);
			List<double> list2 = (from pdf in xel.Attribute(StringPool.GetString(744387738)).Value.Split(new char[]
			{
				' '
			})
			select double.Parse(pdf, global::System.Globalization.CultureInfo.InvariantCulture)).ToList<double>();
			Point2D end = new Point2D(list2[0], list2[1]);
			List<double> list3 = (from pdf in xel.Attribute(StringPool.GetString(744384777)).Value.Split(new char[]
			{
				' '
			})
			select double.Parse(pdf, global::System.Globalization.CultureInfo.InvariantCulture)).ToList<double>();
			Vector32 origin = new Vector32(list3[0], list3[1], list3[2]) - offset;
			List<double> list4 = (from pdf in xel.Attribute(StringPool.GetString(744387728)).Value.Split(new char[]
			{
				' '
			})
			select double.Parse(pdf, global::System.Globalization.CultureInfo.InvariantCulture)).ToList<double>();
			Vector32 xDir = new Vector32(list4[0], list4[1], list4[2]);
			List<double> list5 = (from pdf in xel.Attribute(StringPool.GetString(744387719)).Value.Split(new char[]
			{
				' '
			})
			select double.Parse(pdf, global::System.Globalization.CultureInfo.InvariantCulture)).ToList<double>();
			Vector32 yDir = new Vector32(list5[0], list5[1], list5[2]);
			return new ElementWithSegments.XmlSegment
			{
				Name = ((xel.Attribute(StringPool.GetString(744388418)) != null) ? xel.Attribute(StringPool.GetString(744388418)).Value : xel.Attribute(StringPool.GetString(744384664)).Value),
				Category = xel.Attribute(StringPool.GetString(744419172)).Value,
				Description = ((xel.Attribute(StringPool.GetString(744384890)) != null) ? xel.Attribute(StringPool.GetString(744384890)).Value : null),
				IsFlagged = (xel.Attribute(StringPool.GetString(744387770)) != null),
				StartPoint = start,
				EndPoint = end,
				Origin = origin,
				AxisX = xDir,
				AxisY = yDir
			};
		}

		public string Name;

		public string Category;

		public string Description;

		public bool IsFlagged;

		public Point2D StartPoint;

		public Point2D EndPoint;

		public Vector32 Origin;

		public Vector32 AxisX;

		public Vector32 AxisY;
	}
}
