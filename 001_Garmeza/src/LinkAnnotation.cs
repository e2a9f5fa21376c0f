/*
 * Models a rectangular link area with a target string and, for GoTo links only, a destination
 * point parsed from that target. Instances come from a delimited text record (FromRecord) or from
 * XML (FromXml), and both go through the constructor. AddAssembly, SetScale and ScaleAssembly move
 * the rectangle, and for GoTo also the destination. ToXml writes the current destination back into
 * the target, so FromXml recovers it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

internal sealed class LinkAnnotation : FormElement
{
    public Vector2D Origin;
    public double Width;

    public double Height;
    public LinkType Kind = LinkType.URI;

    public Vector2D Destination;
    public string Target;

    public enum LinkType
    {
        Unsupported = 0,
        URI = 1,
        GoTo = 2,
        Launch = 3,
        EmbeddedGoTo = 4,
        RemoteGoTo = 5
    }

    public LinkAnnotation(
        Vector2D corner,
        double dimensionsX,
        double dimensionsY,
        LinkType type,
        string text)
    {
        Origin = corner;
        Width = dimensionsX;
        Height = dimensionsY;
        Kind = type;
        // A GoTo target needs at least three '/'-separated parts, and parts 1 and 2 are the
        // invariant-culture X and Y; e.g. "p/12.5/40" gives Destination (12.5, 40). Other kinds
        // leave Destination at its default.
        if (type == LinkType.GoTo)
        {
            string[] xy = text.Split('/');
            double x = double.Parse(xy[1], NumberFormats.Invariant);
            double y = double.Parse(xy[2], NumberFormats.Invariant);
            Destination = new Vector2D(x, y);
        }

        Target = text;
    }

    public static LinkAnnotation FromRecord(string str_line, string[] entries)
    {
        // The link text starts one character after the first match of the looked-up marker; with
        // no match IndexOf gives -1, so the whole line is used.
        int pos1 = str_line.IndexOf(ResourceStrings.LookupString(-337315907)) + 1;
        var linkText = PathText.DecodeEscapes(str_line.Substring(pos1), ResourceStrings.LookupString(-337311081));
        // entries[1] to [4] are x, y, width and height, and entries[5] is the LinkType name;
        // Enum.Parse throws on a name it does not know.
        var type = (LinkType) Enum.Parse(typeof(LinkType), entries[5]);
        if (type == LinkType.GoTo)
        {
            // An empty GoTo target is downgraded so the constructor does not try to split
            // coordinates out of it.
            if (string.IsNullOrEmpty(linkText))
            {
                type = LinkType.Unsupported;
            }
        }
        return new LinkAnnotation(
            new Vector2D(double.Parse(entries[1], NumberFormats.Invariant), double.Parse(entries[2], NumberFormats.Invariant)),
            double.Parse(entries[3], NumberFormats.Invariant), double.Parse(entries[4], NumberFormats.Invariant),
            type,
            linkText);
    }

    public override void AddAssembly(Vector2D mtx)
    {
        // The destination moves with the rectangle only for GoTo, the only kind that sets it.
        Origin += mtx;
        if (Kind != LinkType.GoTo) return;
        Destination += mtx;
    }

    public override void SetScale(double scale)
    {
        // Scales about (0,0), so the origin moves as well as the size; e.g. origin (2,3), 4 by 1,
        // scale 2 gives origin (4,6), 8 by 2.
        Origin *= scale;
        Width *= scale;
        Height *= scale;
        if (Kind != LinkType.GoTo) return;
        Destination *= scale;
    }

    public override void ScaleAssembly(double scale, Vector2D origin)
    {
        // Each of the four corners goes through RotatedAround with scale and origin, and the
        // result is the axis-aligned box around them; e.g. mapped corners (0,0), (2,1), (1,3),
        // (-1,2) give Origin (-1,0), Width 3, Height 3.
        Vector2D _corner = Origin;
        Vector2D a1 = new Vector2D(Origin.X + Width, Origin.Y);
        Vector2D a2 = new Vector2D(Origin.X + Width, Origin.Y + Height);
        Vector2D _corner1 = new Vector2D(Origin.X, Origin.Y + Height);
        _corner = _corner.RotatedAround(scale, origin);
        a1 = a1.RotatedAround(scale, origin);
        a2 = a2.RotatedAround(scale, origin);
        _corner1 = _corner1.RotatedAround(scale, origin);

        double left = Math.Min(Math.Min(_corner.X, a1.X), Math.Min(a2.X, _corner1.X));
        double bottom = Math.Min(Math.Min(_corner.Y, a1.Y), Math.Min(a2.Y, _corner1.Y));
        double right = Math.Max(Math.Max(_corner.X, a1.X), Math.Max(a2.X, _corner1.X));
        double top = Math.Max(Math.Max(_corner.Y, a1.Y), Math.Max(a2.Y, _corner1.Y));

        Origin = new Vector2D(left, bottom);
        Width = right - left;
        Height = top - bottom;
        if (Kind != LinkType.GoTo) return;
        Destination = Destination.RotatedAround(scale, origin);
    }

    public override void CalculateLayout(BoundingBox2 prt) { }

    public override void CollectItems(ref List<Vector2D> box, ref List<int> connect, BoundingBox2 dwg) { }

    public override XElement ToXml(bool printPrecisionOverride = false, int figures = 5)
    {
        string _strFormat = FormElement.BuildIndent(figures);

        // Rebuilds the Target field itself from its first '/'-part and the current Destination, so
        // moves and scaling applied since construction are stored.
        if (Kind == LinkType.GoTo)
        {
            string[] s = Target.Split('/');
            Target = s[0] + ResourceStrings.LookupString(-337367521) + Destination.X.ToString(_strFormat, NumberFormats.Invariant) + ResourceStrings.LookupString(-337367521) +
                      Destination.Y.ToString(_strFormat, NumberFormats.Invariant);
        }

        return new XElement(ResourceStrings.LookupString(-337310905),
            new XAttribute(ResourceStrings.LookupString(-337299519), Origin.ToString3(_strFormat)),
            new XAttribute(ResourceStrings.LookupString(-337312262), Width.ToString(_strFormat, NumberFormats.Invariant)),
            new XAttribute(ResourceStrings.LookupString(-337312274), Height.ToString(_strFormat, NumberFormats.Invariant)),
            new XAttribute(ResourceStrings.LookupString(-337337780), Kind.ToString()),
            new XAttribute(ResourceStrings.LookupString(-337310981), Target));
    }

    internal static LinkAnnotation FromXml(XElement xElement)
    {
        // Reads the attribute names ToXml writes; going through the constructor parses a GoTo
        // destination again from the target.
        var _corner = Vector2D.Parse(xElement.Attribute(ResourceStrings.LookupString(-337299519)).Value);
        var dimensionsX = double.Parse(xElement.Attribute(ResourceStrings.LookupString(-337312262)).Value, NumberFormats.Invariant);
        var dimensionsY = double.Parse(xElement.Attribute(ResourceStrings.LookupString(-337312274)).Value, NumberFormats.Invariant);
        var type = (LinkType)Enum.Parse(typeof(LinkType), xElement.Attribute(ResourceStrings.LookupString(-337337780)).Value);
        var uRIText = xElement.Attribute(ResourceStrings.LookupString(-337310981)).Value;

        return new LinkAnnotation(_corner, dimensionsX, dimensionsY, type, uRIText);
    }

    public override bool IsValid()
    {
        return true;
    }
}
