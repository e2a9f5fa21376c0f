/*
 * A form element with a name, a 2D position, an enabled flag and start and end points in 3D, with
 * geometry changes applied in place and conversions to and from delimited text and XML.
 * FromStrings rebuilds a record from split text fields and derives its depth from a hash. FromXml
 * reads the same attributes that ToXml writes, then wraps the record in one of two derived types
 * chosen by the type attribute.
 */
using System;
using System.Collections.Generic;

internal class SegmentRecord : FormElement
{
    #region Basic props

    public string Name;

    public Vector2D Position;

    public Vector3D StartPoint;

    public Vector3D EndPoint;

    public bool IsEnabled;
    #endregion

    public SegmentRecord(string name, Vector2D position, bool isEnabled, Vector3D startPoint, Vector3D endPoint, int depth)
    {
        this.Name = name;
        this.Position = position;

        this.IsEnabled = isEnabled;

        this.StartPoint = startPoint;
        this.EndPoint = endPoint;
        this.Depth = depth;
    }

    #region Overridden methods

    /// <summary>
    /// Derived types can override this kind text, which heads ToString and fills the type attribute
    /// in ToXml.
    /// </summary>
    public virtual string GetKind()
    {
        return ResourceStrings.LookupString(-337310966);
    }

    /// <summary>
    /// info about the operation
    /// </summary>
    public override string ToString()
    {
        // Field order is kind, name, position X and Y, enabled as 1 or 0, start X Y Z and end X Y
        // Z, with one separator between fields and another between coordinates.
        return this.GetKind() + ResourceStrings.LookupString(-337367599) + this.Name + ResourceStrings.LookupString(-337367599) + this.Position.X.ToString() + ResourceStrings.LookupString(-337367599) + this.Position.Y.ToString() + ResourceStrings.LookupString(-337367599) + (this.IsEnabled ? 1 : 0).ToString() + ResourceStrings.LookupString(-337367599) + this.StartPoint.X.ToString() + ResourceStrings.LookupString(-337327200) + this.StartPoint.Y.ToString() + ResourceStrings.LookupString(-337327200) + this.StartPoint.Z.ToString() + ResourceStrings.LookupString(-337367599) + this.EndPoint.X.ToString() + ResourceStrings.LookupString(-337327200) + this.EndPoint.Y.ToString() + ResourceStrings.LookupString(-337327200) + this.EndPoint.Z.ToString();
    }

    /// <summary>
    /// Applies translation
    /// </summary>
    public override void AddAssembly(Vector2D translation)
    {
        // Only the start point's X and Y move, and its Z stays as is.
        this.StartPoint.XY += translation;
    }

    /// <summary>
    /// Applies Scale
    /// </summary>
    public override void SetScale(double scaleRatio)
    {
        this.StartPoint *= scaleRatio;
        this.Position *= scaleRatio;
    }

    public override void ScaleAssembly(double scaleRatio, Vector2D about)
    {
        // Each end point's XY is passed through RotatedAround with scaleRatio and about, then
        // written back, leaving Z untouched.
        Vector2D newStart = this.StartPoint.XY;
        newStart = newStart.RotatedAround(scaleRatio, about);
        this.StartPoint.XY = newStart;

        Vector2D newEnd = this.EndPoint.XY;
        newEnd = newEnd.RotatedAround(scaleRatio, about);
        this.EndPoint.XY = newEnd;
    }

    public override void CalculateLayout(BoundingBox2 bounds)
    {
        // The bounds grow by the start point's XY alone.
        bounds.Include(this.StartPoint.XY);
    }

    public override void CollectItems(ref List<Vector2D> results, ref List<int> results2, BoundingBox2 edges)
    {
    }

    public override bool IsValid()
    {
        return false;
    }

    public static SegmentRecord FromStrings(string[] segments)
    {
        // The mask keeps the top four bits of each of the low three bytes, so the depth is 0 to
        // 0xF0F0F0. A hash of 0x12345678 gives 0x305070.
        int hashValue = StringHasher.ComputeHash(segments[2] + segments[3] + segments[5] + segments[6] + segments[8]) & 0xF0F0F0;

        return new SegmentRecord(
            segments[1],
            new Vector2D(float.Parse(segments[2], NumberFormats.Invariant), float.Parse(segments[3], NumberFormats.Invariant)),
            int.Parse(segments[4]) > 0,
            new Vector3D(double.Parse(segments[5], NumberFormats.Invariant), double.Parse(segments[6], NumberFormats.Invariant), double.Parse(segments[7], NumberFormats.Invariant)),
            new Vector3D(double.Parse(segments[8], NumberFormats.Invariant), double.Parse(segments[9], NumberFormats.Invariant), double.Parse(segments[10], NumberFormats.Invariant)),
            hashValue);
    }

    /// <summary>
    /// Serializes current class into XML
    /// </summary>
    public override System.Xml.Linq.XElement ToXml(bool writeOrder, int d = 5)
    {
        // The text built from d is passed to every point formatter below.
        string place = FormElement.BuildIndent(d);

        return new System.Xml.Linq.XElement(ResourceStrings.LookupString(-337312697),
            new System.Xml.Linq.XAttribute(ResourceStrings.LookupString(-337312697), this.GetKind()),
            new System.Xml.Linq.XAttribute(ResourceStrings.LookupString(-337312586), this.Name),
            new System.Xml.Linq.XAttribute(ResourceStrings.LookupString(-337337813), this.StartPoint.ToString2(place)),
            new System.Xml.Linq.XAttribute(ResourceStrings.LookupString(-337312597), this.EndPoint.ToString2(place)),
            new System.Xml.Linq.XAttribute(ResourceStrings.LookupString(-337332568), this.Position.ToString3(place)),
            new System.Xml.Linq.XAttribute(ResourceStrings.LookupString(-337312616), IsEnabled.ToString()),
            (writeOrder ? new System.Xml.Linq.XAttribute(ResourceStrings.LookupString(-337310663), Order.ToString()) : null));
    }
    #endregion

    /// <summary>
    /// Deserializer (first we have to know what to deserialize)
    /// </summary>
    internal static SegmentRecord FromXml(System.Xml.Linq.XElement element)
    {
        // Depth is fixed at 0 here, and a missing attribute makes .Value throw before any type
        // check runs.
        SegmentRecord result = new SegmentRecord(element.Attribute(ResourceStrings.LookupString(-337312586)).Value, Vector2D.Parse(element.Attribute(ResourceStrings.LookupString(-337332568)).Value), bool.Parse(element.Attribute(ResourceStrings.LookupString(-337312616)).Value), Vector3D.Parse(element.Attribute(ResourceStrings.LookupString(-337337813)).Value), Vector3D.Parse(element.Attribute(ResourceStrings.LookupString(-337312597)).Value), 0);

        string type = element.Attribute(ResourceStrings.LookupString(-337312697)).Value;
        if (type == ResourceStrings.LookupString(-337312626))
            return new DefaultDescriptor(result);
        if (type == ResourceStrings.LookupString(-337312409))
            return new DefaultOptionProvider(result);

        // A type matching neither kind throws, with the type text in the message.
        throw new ArgumentException(ResourceStrings.LookupString(-337312637) + element.Attribute(ResourceStrings.LookupString(-337312697)).Value + ResourceStrings.LookupString(-337373106));
    }
}
