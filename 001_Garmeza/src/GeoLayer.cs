/*
 * Holds a graphic layer made of a titled list of rectangular placements, each with its own 3D
 * origin and two axis vectors, and writes the layer and its placements to XML. A point is
 * projected into a placement's 2D frame by converting it to meters, reordering its axes, moving it
 * relative to the placement origin and dividing dot products by each axis's squared length. On
 * export each placement's origin is shifted by the caller's position, and FromXml subtracts an
 * offset, so reading back with the same vector gives the stored origin again.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

#region tsm_stuff
public class GeoLayer : GraphicElement
{
	public string Title;
	public List<GeoLayer.GeoPlacement> Items = new List<GeoLayer.GeoPlacement>();

	/// <summary>
	/// Geometry and height go straight to the base element; the constructor then fixes the group
	/// from a resource string and makes the layer visible.
	/// </summary>
	public GeoLayer(string identifier, string name, BoundingBox2 bounds, Vector3D origin, Vector3D axisU, Vector3D axisV, double? height, string title, string label)
		: base(identifier, name, bounds, origin, axisU, axisV, height)
	{
		Title = title;
		Group = ResourceStrings.LookupString(-337330289);
		Visible = true;
		Label = label;
	}


	public override string GetAssetType()
	{
		return ResourceStrings.LookupString(-337337594);
	}

	/// <summary>
	/// The result is in multiples of each axis vector, not in meters: with AxisU = (2,0,0) and a
	/// relative point whose first component is 4, U = 4*2 / (2*2) = 2.
	/// </summary>
	public Vector2D ProjectPoint(Vector3D point, GeoPlacement placement)
	{
		Vector3D ctrlBEPos = UnitConversion.ToMeters(point);
		// The components are reordered as (Y, Z, X) before the origin is subtracted, so Origin and
		// the axes must be given in that reordered frame.
		ctrlBEPos = new Vector3D(ctrlBEPos.Y, ctrlBEPos.Z, ctrlBEPos.X);
		ctrlBEPos -= placement.Origin;
		// A zero-length axis makes the divisor zero, and double division then yields NaN or
		// infinity instead of throwing.
		return new Vector2D(placement.AxisU.Dot(ctrlBEPos) / placement.AxisU.Dot(placement.AxisU), placement.AxisV.Dot(ctrlBEPos) / placement.AxisV.Dot(placement.AxisV));
	}

	/// <summary>
	/// Computes exactly as ProjectPoint does, step for step.
	/// </summary>
	public Vector2D ProjectPointAlt(Vector3D point, GeoPlacement placement)
	{
		Vector3D ctrlBEPos = UnitConversion.ToMeters(point);
        ctrlBEPos = new Vector3D(ctrlBEPos.Y, ctrlBEPos.Z, ctrlBEPos.X);
        ctrlBEPos -= placement.Origin;
        return new Vector2D(placement.AxisU.Dot(ctrlBEPos) / placement.AxisU.Dot(placement.AxisU), placement.AxisV.Dot(ctrlBEPos) / placement.AxisV.Dot(placement.AxisV));
    }

	/// <summary>
	/// The base element is built first; this adds a fixed attribute and the sanitized title, then
	/// one child per placement in list order, each given the same position.
	/// </summary>
	public override XElement ToXmlElement(Vector3D position)
	{
		XElement xelement = base.ToXmlElement(position);
		xelement.SetAttributeValue(ResourceStrings.LookupString(-337330301), ResourceStrings.LookupString(-337330189));
		string sanitizedTitle = TextSanitizer.Sanitize(Title, ResourceStrings.LookupString(-337367624));
		xelement.SetAttributeValue(ResourceStrings.LookupString(-337330202), sanitizedTitle);
        foreach (GeoPlacement placement in Items)
		{
            xelement.Add(placement.ToXml(position));
		}
		return xelement;
	}

	public sealed class GeoPlacement
	{
		public string Identifier;
        public string Description;
		public string Note;
		public bool Flagged;
		public Vector2D Start;
		public Vector2D End;
		public Vector3D Origin;
		public Vector3D AxisU;
		public Vector3D AxisV;

        /// <summary>
        /// Signed area: Start (1,1) and End (4,3) give 3 * 2 = 6, and it turns negative when End
        /// lies left of or below Start on just one axis.
        /// </summary>
        public double ComputeArea()
        {
            return (End.X - Start.X) * (End.Y - Start.Y);
        }

        public XElement ToXml(Vector3D position)
        {
            XElement xelement = new XElement(ResourceStrings.LookupString(-337330345));
            xelement.SetAttributeValue(ResourceStrings.LookupString(-337330362), UnitConversion.FormatPoint(Start));
			xelement.SetAttributeValue(ResourceStrings.LookupString(-337330248), UnitConversion.FormatPoint(End));
            string label = TextSanitizer.Sanitize(Description, ResourceStrings.LookupString(-337367624));
            xelement.SetAttributeValue(ResourceStrings.LookupString(-337370042), label);
            string ret = Identifier;
            xelement.SetAttributeValue(ResourceStrings.LookupString(-337337414), ret);

            // Notes that are null, empty or whitespace are left out, and FromXml then reads them
            // back as null.
            if (!string.IsNullOrWhiteSpace(Note))
            {
                xelement.SetAttributeValue(ResourceStrings.LookupString(-337337768), Note);
            }
            // Position is added here and FromXml subtracts its offset, so writing and reading with
            // the same vector round-trips the origin.
            xelement.SetAttributeValue(ResourceStrings.LookupString(-337337813), UnitConversion.FormatPoint3(Origin + position.XYZ));
            xelement.SetAttributeValue(ResourceStrings.LookupString(-337330254), UnitConversion.FormatPoint3(AxisU));
            xelement.SetAttributeValue(ResourceStrings.LookupString(-337330267), UnitConversion.FormatPoint3(AxisV));
            // The attribute is written only when true; FromXml treats its mere presence as true,
            // whatever its value.
            if (Flagged)
            {
                xelement.SetAttributeValue(ResourceStrings.LookupString(-337330280), Flagged);
            }
            return xelement;
        }

        /// <summary>
        /// Each vector attribute must hold space-separated numbers in invariant culture; a missing
        /// required attribute throws on Value, too few numbers throw on indexing, and a doubled
        /// space yields an empty token that double.Parse rejects.
        /// </summary>
        public static GeoPlacement FromXml(XElement element, Vector3D offset)
		{
			List<double> startValues = element.Attribute(ResourceStrings.LookupString(-337330362)).Value.Split(' ').Select((string text) => double.Parse(text, CultureInfo.InvariantCulture)).ToList<double>();
			Vector2D start = new Vector2D(startValues[0], startValues[1]);
			List<double> endValues = element.Attribute(ResourceStrings.LookupString(-337330248)).Value.Split(' ').Select((string text) => double.Parse(text, CultureInfo.InvariantCulture)).ToList<double>();
			Vector2D end = new Vector2D(endValues[0], endValues[1]);
			List<double> originValues = element.Attribute(ResourceStrings.LookupString(-337337813)).Value.Split(' ').Select((string text) => double.Parse(text, CultureInfo.InvariantCulture)).ToList<double>();
			Vector3D origin = new Vector3D(originValues[0], originValues[1], originValues[2]) - offset;
			List<double> axisUValues = element.Attribute(ResourceStrings.LookupString(-337330254)).Value.Split(' ').Select((string text) => double.Parse(text, CultureInfo.InvariantCulture)).ToList<double>();
			Vector3D axisU = new Vector3D(axisUValues[0], axisUValues[1], axisUValues[2]);
			List<double> axisVValues = element.Attribute(ResourceStrings.LookupString(-337330267)).Value.Split(' ').Select((string text) => double.Parse(text, CultureInfo.InvariantCulture)).ToList<double>();
			Vector3D axisV = new Vector3D(axisVValues[0], axisVValues[1], axisVValues[2]);
			GeoLayer.GeoPlacement placement = new GeoLayer.GeoPlacement();
			XAttribute xattribute = element.Attribute(ResourceStrings.LookupString(-337331104));
			// One attribute takes precedence for the identifier, and the one ToXml writes is used
			// only when that one is absent.
			placement.Identifier = ((xattribute != null) ? xattribute.Value : null) ?? element.Attribute(ResourceStrings.LookupString(-337337414)).Value;
			placement.Description = element.Attribute(ResourceStrings.LookupString(-337370042)).Value;
			placement.Flagged = element.Attribute(ResourceStrings.LookupString(-337330280)) != null;
			XAttribute noteAttribute = element.Attribute(ResourceStrings.LookupString(-337337768));
			placement.Note = (noteAttribute != null) ? noteAttribute.Value : null;
			placement.Start = start;
			placement.End = end;
			placement.Origin = origin;
			placement.AxisU = axisU;
			placement.AxisV = axisV;
			return placement;
		}
	}
}
#endregion
