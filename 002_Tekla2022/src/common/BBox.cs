using System;
using System.Collections.Generic;

public sealed class BoundingBox3 : ICloneable, IEquatable<BoundingBox3> {
    public Point2D Min = new Point2D(float.MaxValue, float.MaxValue);
    public Point2D Max = new Point2D(float.MinValue, float.MinValue);
    public BoundingBox3() { }

    /// <summary>
    /// Generate this box from string of format: "x,y x,y".
    /// </summary>
    public BoundingBox3(string line) {
        string[] split = line.Split(' ', ',');
        Min.X = double.Parse(split[0], Culture.DoubleFormatting);
        Min.Y = double.Parse(split[1], Culture.DoubleFormatting);
        Max.X = double.Parse(split[2], Culture.DoubleFormatting);
        Max.Y = double.Parse(split[3], Culture.DoubleFormatting);
    }

    public BoundingBox3(Point2D low, Point2D high) {
        Min = new Point2D(low.X, low.Y);
        Max = new Point2D(high.X, high.Y);
    }

    /// <summary>
    /// Return the center of this box.
    /// </summary>
    public Point2D Center() {
        return (Min + Max) * 0.5;
    }

    /// <summary>
    /// Return the size of this box as a vector.
    /// </summary>
    public Point2D Size() {
        return new Point2D(Max.X - Min.X, Max.Y - Min.Y);
    }

    public double LargestSide() {
        return System.Math.Max(Size().X, Size().Y);
    }

    public double SmallestSide() {
        return System.Math.Min(Size().X, Size().Y);
    }

    public List<Point2D> Corners() {
        List<Point2D> corners = new List<Point2D>
        {
            Min
        };
        corners.Add(new Point2D(Max.X, Min.Y));
        corners.Add(Max);
        corners.Add(new Point2D(Min.X, Max.Y));
        return corners;
    }

    public bool Equals(BoundingBox3 other) {
        if(other is null) {
            return false;
        }

        bool eq1x = System.Math.Abs(other.Min.X - Min.X) < 2.802596928649634E-45;
        bool eq1y = System.Math.Abs(other.Min.Y - Min.Y) < 2.802596928649634E-45;
        bool eq2x = System.Math.Abs(other.Max.X - Max.X) < 2.802596928649634E-45;
        bool eq2y = System.Math.Abs(other.Max.Y - Max.Y) < 2.802596928649634E-45;
        return eq1x && eq1y && eq2x && eq2y;
    }

    /// <summary>
    /// Check if this bounding box is valid.
    /// </summary>
    public bool IsNormalised() {
        bool validX = Min.X <= Max.X;
        bool validY = Min.Y <= Max.Y;
        return validX && validY;
    }

    public override string ToString() {
        return Min.X.ToString(StringPool.GetString(744478122), Culture.DoubleFormatting) + StringPool.GetString(744358018) + Min.Y.ToString(StringPool.GetString(744478122), Culture.DoubleFormatting) +
               StringPool.GetString(744358018) + Max.X.ToString(StringPool.GetString(744478122), Culture.DoubleFormatting) + StringPool.GetString(744358018) + Max.Y.ToString(StringPool.GetString(744478122), Culture.DoubleFormatting);
    }

    public string ToInvariantString() {
        return Min.X.ToString(StringPool.GetString(744488197), Culture.DoubleFormatting) + StringPool.GetString(744358018) + Min.Y.ToString(StringPool.GetString(744488197), Culture.DoubleFormatting) +
               StringPool.GetString(744358018) + Max.X.ToString(StringPool.GetString(744488197), Culture.DoubleFormatting) + StringPool.GetString(744358018) + Max.Y.ToString(StringPool.GetString(744488197), Culture.DoubleFormatting);
    }

    /// <summary>
    /// Expand this box to cover the other one, as well.
    /// </summary>
    public void Extend(BoundingBox3 other) {
        Min.X = System.Math.Min(Min.X, other.Min.X);
        Min.Y = System.Math.Min(Min.Y, other.Min.Y);
        Max.X = System.Math.Max(Max.X, other.Max.X);
        Max.Y = System.Math.Max(Max.Y, other.Max.Y);
    }

    /// <summary>
    /// Expand this box to cover the given point, as well.
    /// </summary>
    public void Extend(Point2D point) {
        Min.X = System.Math.Min(Min.X, point.X);
        Max.X = System.Math.Max(Max.X, point.X);
        Min.Y = System.Math.Min(Min.Y, point.Y);
        Max.Y = System.Math.Max(Max.Y, point.Y);
    }

    /// <summary>
    /// Expand this box to cover the given coordinates, as well.
    /// </summary>
    public void Extend(double x, double y) {
        Min.X = System.Math.Min(Min.X, x);
        Max.X = System.Math.Max(Max.X, x);
        Min.Y = System.Math.Min(Min.Y, y);
        Max.Y = System.Math.Max(Max.Y, y);
    }

    /// <summary>
    /// Expand this box to cover the given points, as well.
    /// </summary>
    public void Extend(IEnumerable<Point2D> points)
    {
        foreach(Point2D point in points)
        {
            Extend(point);
        }
    }

    public void Extend(IEnumerable<Float2> points) {
        foreach(Float2 point in points) {
            Min.X = System.Math.Min(Min.X, (double)point.X);
            Max.X = System.Math.Max(Max.X, (double)point.X);
            Min.Y = System.Math.Min(Min.Y, (double)point.Y);
            Max.Y = System.Math.Max(Max.Y, (double)point.Y);
        }
    }

    /// <summary>
    /// Expand this box by the given ratio.
    /// </summary>
    public void Scale(double expansion) {
        Point2D center = Center();
        Min = (Min - center) * expansion + center;
        Max = (Max - center) * expansion + center;
    }

    /// <summary>
    /// Check if this box overlaps the other one. Touching edges do not count.
    /// </summary>
    public bool Intersects(BoundingBox3 other) {
        if(Min.X < other.Max.X && Max.X > other.Min.X
            && Min.Y < other.Max.Y && Max.Y > other.Min.Y)
            return true;

        return false;
    }

    /// <summary>
    /// Return the intersection of the two boxes. If they don't intersect, the result is not normalised.
    /// </summary>
    public static BoundingBox3 Intersection(BoundingBox3 box1, BoundingBox3 box2) {
        return new BoundingBox3(
            new Point2D(System.Math.Max(box1.Min.X, box2.Min.X), System.Math.Max(box1.Min.Y, box2.Min.Y)),
            new Point2D(System.Math.Min(box1.Max.X, box2.Max.X), System.Math.Min(box1.Max.Y, box2.Max.Y)));
    }

    public bool Contains(BoundingBox3 other) {
        if(Min.X <= other.Min.X && Max.X >= other.Max.X
            && Min.Y <= other.Min.Y && Max.Y >= other.Max.Y)
            return true;

        return false;
    }

    /// <summary>
    /// Check if this box contains the given coordinates. Border counts as inside.
    /// </summary>
    public bool Contains(Point2D point)
    {
        return Min.X <= point.X && Max.X >= point.X
            && Min.Y <= point.Y && Max.Y >= point.Y;
    }

    public BoundingBox3 Copy() {
        BoundingBox3 clone = new BoundingBox3();
        clone.Max = Max;
        clone.Min = Min;
        return clone;
    }

    object ICloneable.Clone() {
        return Copy();
    }
}
