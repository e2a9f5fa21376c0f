/*
 * An axis-aligned 2D rectangle stored as Min and Max corners, which starts empty and grows through
 * the Include overloads to cover boxes and points. It also answers size, centre, corner,
 * containment and overlap queries, and can be parsed from or written to delimited text. Every
 * Include overload widens the stored corners in place.
 */
using System;
using System.Collections.Generic;

public sealed class BoundingBox2 : ICloneable, IEquatable<BoundingBox2>
{
    /// <summary>
    /// Min starts at the largest float and Max at the smallest, so a new box fails IsValid until
    /// something is included. Including point (3,4) into it gives Min = Max = (3,4).
    /// </summary>
    public Vector2D Min = new Vector2D(float.MaxValue, float.MaxValue);

    public Vector2D Max = new Vector2D(float.MinValue, float.MinValue);

    public BoundingBox2()
    {
    }

    /// <summary>
    /// Fields may be separated by spaces or commas and are read in the order min X, min Y, max X,
    /// max Y. Fewer than four fields throws when indexing.
    /// </summary>
    public BoundingBox2(string csvData)
    {
        var values = csvData.Split(new[] {' ', ','});
        Min.X = double.Parse(values[0], NumberFormats.Invariant);
        Min.Y = double.Parse(values[1], NumberFormats.Invariant);
        Max.X = double.Parse(values[2], NumberFormats.Invariant);
        Max.Y = double.Parse(values[3], NumberFormats.Invariant);
    }

    public BoundingBox2(Vector2D start, Vector2D end)
    {
        Min = new Vector2D(start.X, start.Y);
        Max = new Vector2D(end.X, end.Y);
    }

    public Vector2D Center()
    {
        return (Min + Max) * 0.5;
    }

    public Vector2D Size()
    {
        return new Vector2D(Max.X - Min.X, Max.Y - Min.Y);
    }

    public double MaxSideLength()
    {
        // Size() is computed twice here, once for each axis.
        return Math.Max(Size().X, Size().Y);
    }

    public double MinSideLength()
    {
        return Math.Min(Size().X, Size().Y);
    }

    /// <summary>
    /// Corners go around the rectangle edge by edge: Min, then (Max.X, Min.Y), then Max, then
    /// (Min.X, Max.Y).
    /// </summary>
    public List<Vector2D> GetCorners()
    {
        var corners = new List<Vector2D>();
        corners.Add(Min);
        corners.Add(new Vector2D(Max.X, Min.Y));
        corners.Add(Max);
        corners.Add(new Vector2D(Min.X, Max.Y));
        return corners;
    }

    public bool Equals(BoundingBox2 other)
    {
        if (other == null)
            return false;
        // Each coordinate must differ by less than a fixed, very small tolerance, so boxes with
        // any real rounding difference compare unequal.
        bool sameMinX = Math.Abs(other.Min.X - Min.X) < 2.802596928649634E-45;
        bool sameMinY = Math.Abs(other.Min.Y - Min.Y) < 2.802596928649634E-45;
        bool sameMaxX = Math.Abs(other.Max.X - Max.X) < 2.802596928649634E-45;
        bool sameMaxY = Math.Abs(other.Max.Y - Max.Y) < 2.802596928649634E-45;
        return sameMinX && sameMinY && sameMaxX && sameMaxY;
    }

    public bool IsValid()
    {
        // A box counts as valid when Min does not exceed Max on either axis. A zero-width box is
        // valid, but a fresh empty box is not.
        if (Min.X <= Max.X)
            return Min.Y <= Max.Y;
        return false;
    }

    public override string ToString()
    {
        // Writes the four coordinates in the same order the CSV constructor reads them, joined by
        // one looked-up separator.
        return Min.X.ToString(ResourceStrings.LookupString(-337305925), NumberFormats.Invariant) + ResourceStrings.LookupString(-337327200) +
               Min.Y.ToString(ResourceStrings.LookupString(-337305925), NumberFormats.Invariant) + ResourceStrings.LookupString(-337327200) +
               Max.X.ToString(ResourceStrings.LookupString(-337305925), NumberFormats.Invariant) + ResourceStrings.LookupString(-337327200) +
               Max.Y.ToString(ResourceStrings.LookupString(-337305925), NumberFormats.Invariant);
    }

    public string ToFormattedString()
    {
        // Uses the same layout as ToString, but with a different looked-up number format.
        return Min.X.ToString(ResourceStrings.LookupString(-337299502), NumberFormats.Invariant) + ResourceStrings.LookupString(-337327200) +
               Min.Y.ToString(ResourceStrings.LookupString(-337299502), NumberFormats.Invariant) + ResourceStrings.LookupString(-337327200) +
               Max.X.ToString(ResourceStrings.LookupString(-337299502), NumberFormats.Invariant) + ResourceStrings.LookupString(-337327200) +
               Max.Y.ToString(ResourceStrings.LookupString(-337299502), NumberFormats.Invariant);
    }

    public void Include(BoundingBox2 other)
    {
        Min.X = Math.Min(Min.X, other.Min.X);
        Min.Y = Math.Min(Min.Y, other.Min.Y);
        Max.X = Math.Max(Max.X, other.Max.X);
        Max.Y = Math.Max(Max.Y, other.Max.Y);
    }

    public void Include(Vector2D point)
    {
        Min.X = Math.Min(Min.X, point.X);
        Max.X = Math.Max(Max.X, point.X);
        Min.Y = Math.Min(Min.Y, point.Y);
        Max.Y = Math.Max(Max.Y, point.Y);
    }

    public void Include(double x, double y)
    {
        Min.X = Math.Min(Min.X, x);
        Max.X = Math.Max(Max.X, x);
        Min.Y = Math.Min(Min.Y, y);
        Max.Y = Math.Max(Max.Y, y);
    }

    public void Include(IEnumerable<Vector2D> points)
    {
        foreach (var currentPoint in points)
        {
            Include(currentPoint);
        }
    }

    public void Include(IEnumerable<Float2> points)
    {
        foreach (var currentPoint in points)
        {
            // The new Min.X is held in a local and stored after the other axes, which gives the
            // same result as updating it directly.
            var minX = Math.Min(Min.X, currentPoint.X);
            Max.X = Math.Max(Max.X, currentPoint.X);
            Min.Y = Math.Min(Min.Y, currentPoint.Y);
            Max.Y = Math.Max(Max.Y, currentPoint.Y);
            Min.X = minX;
        }
    }

    public void Scale(double scale)
    {
        // Scales about the centre. For example, (0,0)-(2,2) with scale 2 becomes (-1,-1)-(3,3). A
        // negative scale swaps Min and Max, which makes the box invalid.
        var center = Center();
        Min = (Min - center) * scale + center;
        Max = (Max - center) * scale + center;
    }

    public bool Intersects(BoundingBox2 other)
    {
        // The comparisons are strict, so boxes that only share an edge or a corner do not
        // intersect.
        if (Min.X < other.Max.X && Max.X > other.Min.X && Min.Y < other.Max.Y)
            return Max.Y > other.Min.Y;
        return false;
    }

    public static BoundingBox2 Intersection(BoundingBox2 a, BoundingBox2 b)
    {
        // For disjoint inputs the result has Min greater than Max. For example, (0,0)-(1,1) and
        // (2,2)-(3,3) give (2,2)-(1,1), which IsValid rejects.
        return new BoundingBox2(new Vector2D(Math.Max(a.Min.X, b.Min.X), Math.Max(a.Min.Y, b.Min.Y)),
            new Vector2D(Math.Min(a.Max.X, b.Max.X), Math.Min(a.Max.Y, b.Max.Y)));
    }

    public bool Contains(BoundingBox2 other)
    {
        // Bounds are inclusive, so a box contains itself.
        if (Min.X <= other.Min.X && Max.X >= other.Max.X && Min.Y <= other.Min.Y)
            return Max.Y >= other.Max.Y;
        return false;
    }

    public bool ContainsPoint(Vector2D point)
    {
        if (point.X >= Min.X && point.X <= Max.X && point.Y >= Min.Y)
            return point.Y <= Max.Y;
        return false;
    }

    public BoundingBox2 Duplicate()
    {
        // Assigns the current Min and Max to a new instance rather than building new vectors, as
        // the two-vector constructor does.
        return new BoundingBox2
        {
            Max = Max,
            Min = Min
        };
    }

    object ICloneable.Clone()
    {
        return Duplicate();
    }
}
