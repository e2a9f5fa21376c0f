/*
 * Represents a drawing placed in a plane frame, with placement as the origin and size and skew as
 * the two axis vectors, and serializes it with its markers to XML. ToPlanPoint projects a 3D point
 * onto those axes to get plan coordinates. Rescale applies ScaleFactor once: it enlarges the axes,
 * shrinks the anchor, the bounds and the markers, then locks the item so later calls do nothing.
 * ToXmlForPdf writes text fields with a fallback, the bounds, the axes and the offset placement,
 * then adds one child element per marker.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

public class ScaledDrawingItem : LinkedFile
{
    /// <summary>
    /// Only Rescale sets this, and once it is true Rescale returns at once, so the scale is applied
    /// at most once.
    /// </summary>
    private bool _locked;
    public bool hidden;
    public string code;
    public string owner;
    public string reference;
    private BoundingBox3 _geometry;
    public Vector32 size;
    public Vector32 skew;
    public Vector32 placement;
    public double? rotation;
    public string label;
    public string comment;
    public string tag;
    public string note;
    private Vector32 _anchor;
    /// <summary>
    /// Rescale multiplies the axes by this value and divides the anchor, the bounds and the markers
    /// by it. ToXmlForPdf writes it only when it is not 1.
    /// </summary>
    public int ScaleFactor = 1;
    public bool IsVisible = true;
    /// <summary>
    /// Rescale divides marker positions by ScaleFactor together with the geometry bounds.
    /// </summary>
    public List<MarkerPoint> markers = new List<MarkerPoint>();

    public ScaledDrawingItem(string name, string label, BoundingBox3 geometry, Vector32 placement, Vector32 size, Vector32 skew, double? rotation) : base(name)
    {
        this._geometry = geometry;
        this.placement = placement;
        this.size = size;
        this.skew = skew;
        this.rotation = rotation;
        this.label = label;
    }

    /// <summary>
    /// Same as the first constructor plus an anchor. Through the first constructor, the anchor
    /// keeps Vector32's default value.
    /// </summary>
    public ScaledDrawingItem(string name, string label, BoundingBox3 geometry, Vector32 placement, Vector32 size, Vector32 skew, double? rotation, Vector32 anchor) : this(name, label, geometry, placement, size, skew, rotation)
    {
        SetAnchor(anchor);
    }

    public override string GetElementName()
    {
        return StringPool.GetString(744384548);
    }

    public bool IsLocked()
    {
        return this._locked;
    }

    private void SetLocked(bool value)
    {
        this._locked = value;
    }

    public Vector32 GetAnchor()
    {
        return this._anchor;
    }

    private void SetAnchor(Vector32 value)
    {
        this._anchor = value;
    }

    public BoundingBox3 GetGeometry()
    {
        return this._geometry;
    }

    /// <summary>
    /// Converts feet to meters, reorders the components, subtracts placement, then projects onto
    /// size and skew. Each coordinate is dot(axis, p) / dot(axis, axis), measured in lengths of
    /// that axis. Example: size (2,0,0) and local point (1,0,0) give 2/4 = 0.5. The two axes are
    /// treated separately, so the result equals true frame coordinates only when size and skew are
    /// perpendicular.
    /// </summary>
    public Point2D ToPlanPoint(Vector32 point)
    {
        Vector32 local = UnitConversion.FeetToMetersVector(point);
        local = new Vector32(local.Y, local.Z, local.X);
        local -= placement;
        return new Point2D(size.Dot(local) / size.Dot(size), skew.Dot(local) / skew.Dot(skew));
    }

    /// <summary>
    /// Unlike ToPlanPoint(Vector32), this overload skips the feet-to-meters conversion because it
    /// goes through ToPlanPoint2.
    /// </summary>
    public Point2D ToPlanPoint(double x, double y, double z)
    {
        return ToPlanPoint2(new Vector32(x, y, z));
    }

    /// <summary>
    /// Same projection as ToPlanPoint but without unit conversion. Size and skew must be non-zero,
    /// because each coordinate divides by that axis's squared length.
    /// </summary>
    public Point2D ToPlanPoint2(Vector32 point)
    {
        // Input X ends up in Z, input Y in X and input Z in Y before placement is subtracted.
        point = new Vector32(point.Y, point.Z, point.X);
        point -= placement;
        double along = size.Dot(point) / size.Dot(size);
        double across = skew.Dot(point) / skew.Dot(skew);
        return new Point2D(along, across);
    }

    /// <summary>
    /// Example with ScaleFactor 2: size (1,0,0) becomes (2,0,0), a bounds Min of (4,6) becomes
    /// (2,3), and a marker at (10,0) moves to (5,0).
    /// </summary>
    public void Rescale()
    {
        // Without this check, each call would apply the factor again and compound the scale.
        if (IsLocked())
        {
            return;
        }

        size *= (double)ScaleFactor;
        skew *= (double)ScaleFactor;
        SetAnchor(new Vector32(GetAnchor().X / ScaleFactor, GetAnchor().Y / ScaleFactor, GetAnchor().Z / ScaleFactor));
        _geometry = new BoundingBox3(
            new Point2D(_geometry.Min.X / ScaleFactor, _geometry.Min.Y / ScaleFactor),
            new Point2D(_geometry.Max.X / ScaleFactor, _geometry.Max.Y / ScaleFactor));

        foreach (MarkerPoint marker in markers)
        {
            marker.PositionX = marker.PositionX / ScaleFactor;
            marker.PositionY = marker.PositionY / ScaleFactor;
        }

        SetLocked(true);
    }

    /// <summary>
    /// Each text field goes through Formatter.fit with the same pooled fallback string.
    /// </summary>
    public override XElement ToXmlForPdf(Vector32 offset)
    {
        XElement element = base.ToXmlForPdf(offset);
        string fallback = StringPool.GetString(744416922);

        element.SetAttributeValue(StringPool.GetString(744384598), Formatter.fit(code, fallback));
        element.SetAttributeValue(StringPool.GetString(744384585), Formatter.fit(owner, fallback));
        element.SetAttributeValue(StringPool.GetString(744384633), Formatter.fit(reference, fallback));
        // Leaving out the default factor means an unscaled item writes no scale attribute.
        if (ScaleFactor != 1)
        {
            element.SetAttributeValue(StringPool.GetString(744384616), ScaleFactor);
        }
        element.SetAttributeValue(StringPool.GetString(744384664), Formatter.fit(label, fallback));
        element.SetAttributeValue(StringPool.GetString(744384649), Formatter.fit(comment, fallback));
        element.SetAttributeValue(StringPool.GetString(744384694), Formatter.fit(tag, fallback));
        element.SetAttributeValue(StringPool.GetString(744384674), IsVisible.ToString());
        element.SetAttributeValue(StringPool.GetString(744384727), FormatPoint(_geometry.Min));
        element.SetAttributeValue(StringPool.GetString(744384765), FormatPoint(_geometry.Max));

        // Only the placement is shifted by the offset. Size and skew are axis vectors and are
        // written unshifted.
        Vector32 position = placement + offset.XYZ;
        element.SetAttributeValue(StringPool.GetString(744384753), FormatVector(size));
        element.SetAttributeValue(StringPool.GetString(744384786), FormatVector(skew));
        element.SetAttributeValue(StringPool.GetString(744384777), FormatVector(position));

        if (rotation.HasValue)
        {
            // The rotation is shifted by offset.Y. With no rotation, the attribute is left out
            // entirely.
            double angle = rotation.Value + offset.Y;
            // InvariantCulture keeps a dot as the decimal separator on any machine locale.
            element.SetAttributeValue(StringPool.GetString(744384826), angle.ToString(CultureInfo.InvariantCulture));
        }

        element.SetAttributeValue(StringPool.GetString(744384805), hidden.ToString());
        // The note is written only when it has non-whitespace content.
        if (!string.IsNullOrWhiteSpace(note))
        {
            element.SetAttributeValue(StringPool.GetString(744385507), note);
        }

        // Markers become child elements in list order. Text is written only when it is non-blank,
        // and Link only when it is non-null.
        foreach (MarkerPoint marker in markers)
        {
            XElement markerElement = new XElement(StringPool.GetString(744384855));
            markerElement.SetAttributeValue(StringPool.GetString(744384842), marker.PositionX);
            markerElement.SetAttributeValue(StringPool.GetString(744384834), marker.PositionY);
            markerElement.SetAttributeValue(StringPool.GetString(744384664), marker.Style);
            if (!string.IsNullOrWhiteSpace(marker.Text))
            {
                markerElement.SetAttributeValue(StringPool.GetString(744384890), marker.Text);
            }
            if (marker.Link != null)
            {
                markerElement.SetAttributeValue(StringPool.GetString(744384878), Formatter.fit(marker.Link, fallback));
            }
            element.Add(markerElement);
        }

        return element;
    }

    /// <summary>
    /// The numeric pattern comes from StringPool, and InvariantCulture makes the output independent
    /// of culture.
    /// </summary>
    private static string FormatNumber(double value)
    {
        return value.ToString(StringPool.GetString(744385517), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Formats both coordinates through FormatNumber into a pooled template, so points and vectors
    /// share one number format.
    /// </summary>
    private static string FormatPoint(Point2D point)
    {
        return string.Format(StringPool.GetString(744384715), FormatNumber(point.X), FormatNumber(point.Y));
    }

    private static string FormatVector(Vector32 vector)
    {
        return string.Format(StringPool.GetString(744384740), FormatNumber(vector.X), FormatNumber(vector.Y), FormatNumber(vector.Z));
    }

    /// <summary>
    /// Per-marker data with no validation. Rescale divides PositionX and PositionY by ScaleFactor.
    /// </summary>
    public sealed class MarkerPoint
    {
        public double PositionX;
        public double PositionY;
        public string Style;
        public string Link;
        public string Text;
    }
}
