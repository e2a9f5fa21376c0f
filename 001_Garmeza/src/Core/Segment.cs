using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using Tekla.Structures.Model;
using Tekla.Structures;

/// <summary>
/// Represents a line segment between a start and an end point
/// </summary>
internal sealed class Segment : FormElement
{
    public Vector2D Start;
    public Vector2D End;

    public Segment(Vector2D start, Vector2D end, int depth, int order, uint? revision = null)
    {
        this.Start = start;
        this.End = end;
        this.Depth = depth;
        this.Order = order;
        this.Revision = revision;
    }

    /// <summary>
    /// Converts the segment coordinates to a string representation
    /// </summary>
    public override string ToString()
    {
        return ResourceStrings.LookupString(-337311049) + this.Start.X + ResourceStrings.LookupString(-337367599) + this.Start.Y + ResourceStrings.LookupString(-337367599) + this.End.X + ResourceStrings.LookupString(-337367599) + this.End.Y;
    }

    /// <summary>
    /// Translates both points of the line
    /// </summary>
    /// <param name="vector">Vector to translate the points by</param>
    public override void AddAssembly(Vector2D vector)
    {
        this.Start += vector;
        this.End += vector;
    }

    public override void SetScale(double scale)
    {
        Start *= scale;
        End *= scale;
    }

    public override void CalculateLayout(BoundingBox2 bounding)
    {
        bounding.Include(Start);
        bounding.Include(End);
    }

    /// <summary>
    /// Rotates both points around a centre
    /// </summary>
    /// <param name="angle">Rotation angle</param>
    /// <param name="center">Centre of the rotation</param>
    public override void ScaleAssembly(double angle, Vector2D center)
    {
        this.Start = this.Start.RotatedAround(angle, center);
        this.End = this.End.RotatedAround(angle, center);
    }

    /// <summary>
    /// Adds the points as 2D coordinates to the collections
    /// </summary>
    /// <param name="worldCoordinateList">List of 2D coordinates</param>
    public override void CollectItems(ref List<Vector2D> worldCoordinateList, ref List<Int32> indexList, BoundingBox2 bounding)
    {
        worldCoordinateList.Add(this.Start);
        worldCoordinateList.Add(this.End);
        indexList.Add(this.Depth);
        indexList.Add(this.Depth);
    }

    public override bool IsValid()
    {
        return false;
    }

    /// <summary>
    /// Parses a line from a string array
    /// </summary>
    /// <param name="values">String array containing line data</param>
    /// <returns>A new segment</returns>
    public static Segment Parse(string[] values)
    {
        double x1 = double.Parse(values[1], NumberFormats.Invariant);
        double y1 = double.Parse(values[2], NumberFormats.Invariant);
        Vector2D start = new Vector2D(x1, y1);

        double x2 = double.Parse(values[3], NumberFormats.Invariant);
        double y2 = double.Parse(values[4], NumberFormats.Invariant);
        Vector2D end = new Vector2D(x2, y2);

        return new Segment(start, end, int.Parse(values[5]), int.Parse(values[6]));
    }

    public override XElement ToXml(bool isChecked, Int32 position = 5)
    {
        string positionNumberFormat = FormElement.BuildIndent(position);
        return new XElement(ResourceStrings.LookupString(-337302542),
            new XAttribute(ResourceStrings.LookupString(-337302555), this.Start.ToString3(positionNumberFormat)),
            new XAttribute(ResourceStrings.LookupString(-337302567), this.End.ToString3(positionNumberFormat)),
            new XAttribute(ResourceStrings.LookupString(-337311061), this.Depth.ToString()),
            isChecked ? new XAttribute(ResourceStrings.LookupString(-337310663), this.Order.ToString()) : null,
            this.Revision != null ? new XAttribute(ResourceStrings.LookupString(-337311075), this.Revision.Value) : null);
    }

    internal static Segment FromXml(XElement element, Int32 index)
    {
        int result = 0;
        if (element.Attribute(ResourceStrings.LookupString(-337311061)) != null)
        {
            int.TryParse(element.Attribute(ResourceStrings.LookupString(-337311061)).Value, out result);
        }
        var objectShort = new Segment(Vector2D.Parse(element.Attribute(ResourceStrings.LookupString(-337302555)).Value), Vector2D.Parse(element.Attribute(ResourceStrings.LookupString(-337302567)).Value), result, index);
        objectShort.Revision = element.Attribute(ResourceStrings.LookupString(-337311075)) != null ? uint.Parse(element.Attribute(ResourceStrings.LookupString(-337311075)).Value) : null;
        return objectShort;
    }
}
