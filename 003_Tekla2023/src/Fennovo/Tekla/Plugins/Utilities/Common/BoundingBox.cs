/*
 * Tracks an axis-aligned 2D rectangle as a Min and a Max corner. The Extend overloads grow it
 * point by point or box by box, and the other methods read back its size, center, corners, overlap
 * and containment. A box built with no arguments starts inverted, with Min at the float maximum
 * and Max at the float minimum. IsValid stays false until the first Extend, which sets both
 * corners to that point.
 */
using System;
using System.Collections.Generic;

public sealed class BoundingBox : ICloneable, IEquatable<BoundingBox>
{
	public Point2D Min = new Point2D(float.MaxValue, float.MaxValue);

	public Point2D Max = new Point2D(float.MinValue, float.MinValue);

	public BoundingBox()
	{
	}

	public BoundingBox(string text)
	{
		// Splits on spaces and commas and reads parts 0 to 3 as minX, minY, maxX, maxY in the
		// invariant culture. Fewer than four parts throws IndexOutOfRangeException, and a comma
		// followed by a space leaves an empty part that double.Parse rejects.
		string[] array = text.Split(new char[2] { ' ', ',' });
		Min.X = double.Parse(array[0], NumberFormats.Invariant);
		Min.Y = double.Parse(array[1], NumberFormats.Invariant);
		Max.X = double.Parse(array[2], NumberFormats.Invariant);
		Max.Y = double.Parse(array[3], NumberFormats.Invariant);
	}

	public BoundingBox(Point2D min, Point2D max)
	{
		Min = new Point2D(min.X, min.Y);
		Max = new Point2D(max.X, max.Y);
	}

	public Point2D Center()
	{
		// Midpoint of the two corners: Min (0,0) and Max (4,2) give (2,1).
		return (Min + Max) * 0.5;
	}

	public Point2D Size()
	{
		return new Point2D(Max.X - Min.X, Max.Y - Min.Y);
	}

	public double LongestSide()
	{
		return Math.Max(Size().X, Size().Y);
	}

	public double ShortestSide()
	{
		return Math.Min(Size().X, Size().Y);
	}

	public List<Point2D> GetCorners()
	{
		// Corners run Min, (Max.X, Min.Y), Max, (Min.X, Max.Y), each next to the one before it.
		return new List<Point2D>
		{
			Min,
			new Point2D(Max.X, Min.Y),
			Max,
			new Point2D(Min.X, Max.Y)
		};
	}

	public bool Equals(BoundingBox other)
	{
		if (other == null)
		{
			return false;
		}
		// Each of the four coordinates must match within a tiny fixed tolerance, and a null other
		// is never equal.
		bool minXEqual = Math.Abs(other.Min.X - Min.X) < 2.802596928649634E-45;
		bool minYEqual = Math.Abs(other.Min.Y - Min.Y) < 2.802596928649634E-45;
		bool maxXEqual = Math.Abs(other.Max.X - Max.X) < 2.802596928649634E-45;
		bool maxYEqual = Math.Abs(other.Max.Y - Max.Y) < 2.802596928649634E-45;
		return minXEqual && minYEqual && maxXEqual && maxYEqual;
	}

	public bool IsValid()
	{
		// Zero width or height still counts as valid; only an inverted axis fails.
		if (Min.X <= Max.X)
		{
			return Min.Y <= Max.Y;
		}
		return false;
	}

	public override string ToString()
	{
		// Prints minX, minY, maxX, maxY with one format string and a separator between them;
		// ToPreciseString differs only in its format string.
		return Min.X.ToString(StringTable.GetString(-260635546), NumberFormats.Invariant) + StringTable.GetString(-260648626) + Min.Y.ToString(StringTable.GetString(-260635546), NumberFormats.Invariant) + StringTable.GetString(-260648626) + Max.X.ToString(StringTable.GetString(-260635546), NumberFormats.Invariant) + StringTable.GetString(-260648626) + Max.Y.ToString(StringTable.GetString(-260635546), NumberFormats.Invariant);
	}

	public string ToPreciseString()
	{
		return Min.X.ToString(StringTable.GetString(-260625207), NumberFormats.Invariant) + StringTable.GetString(-260648626) + Min.Y.ToString(StringTable.GetString(-260625207), NumberFormats.Invariant) + StringTable.GetString(-260648626) + Max.X.ToString(StringTable.GetString(-260625207), NumberFormats.Invariant) + StringTable.GetString(-260648626) + Max.Y.ToString(StringTable.GetString(-260625207), NumberFormats.Invariant);
	}

	/// <summary>
	/// Extending by a default, inverted box changes nothing, because its float extremes never win
	/// the Min or Max comparisons.
	/// </summary>
	public void Extend(BoundingBox other)
	{
		Min.X = Math.Min(Min.X, other.Min.X);
		Min.Y = Math.Min(Min.Y, other.Min.Y);
		Max.X = Math.Max(Max.X, other.Max.X);
		Max.Y = Math.Max(Max.Y, other.Max.Y);
	}

	public void Extend(Point2D point)
	{
		Min.X = Math.Min(Min.X, point.X);
		Max.X = Math.Max(Max.X, point.X);
		Min.Y = Math.Min(Min.Y, point.Y);
		Max.Y = Math.Max(Max.Y, point.Y);
	}

	public void Extend(double x, double y)
	{
		Min.X = Math.Min(Min.X, x);
		Max.X = Math.Max(Max.X, x);
		Min.Y = Math.Min(Min.Y, y);
		Max.Y = Math.Max(Max.Y, y);
	}

	public void Extend(IEnumerable<Point2D> points)
	{
		foreach (Point2D item in points)
		{
			Extend(item);
		}
	}

	public void Extend(IEnumerable<FloatPoint> points)
	{
		foreach (FloatPoint item in points)
		{
			Min.X = Math.Min(Min.X, item.qir);
			Max.X = Math.Max(Max.X, item.qir);
			Min.Y = Math.Min(Min.Y, item.qis);
			Max.Y = Math.Max(Max.Y, item.qis);
		}
	}

	public void Scale(double factor)
	{
		// Scales about the center: Min (0,0), Max (4,2) with factor 2 give (-2,-1) and (6,3). A
		// negative factor swaps the corners and leaves the box invalid.
		Point2D center = Center();
		Min = (Min - center) * factor + center;
		Max = (Max - center) * factor + center;
	}

	public bool Intersects(BoundingBox other)
	{
		// Uses strict comparisons, so boxes that only share an edge do not intersect, unlike
		// ContainsBox and ContainsPoint, which include the boundary.
		if (Min.X < other.Max.X && Max.X > other.Min.X && Min.Y < other.Max.Y)
		{
			return Max.Y > other.Min.Y;
		}
		return false;
	}

	public static BoundingBox Intersection(BoundingBox first, BoundingBox second)
	{
		// Disjoint inputs give an inverted result: (0,0)-(1,1) with (2,2)-(3,3) yields Min (2,2)
		// and Max (1,1), which IsValid rejects.
		return new BoundingBox(new Point2D(Math.Max(first.Min.X, second.Min.X), Math.Max(first.Min.Y, second.Min.Y)), new Point2D(Math.Min(first.Max.X, second.Max.X), Math.Min(first.Max.Y, second.Max.Y)));
	}

	public bool ContainsBox(BoundingBox other)
	{
		if (Min.X <= other.Min.X && Max.X >= other.Max.X && Min.Y <= other.Min.Y)
		{
			return Max.Y >= other.Max.Y;
		}
		return false;
	}

	public bool ContainsPoint(Point2D point)
	{
		if (point.X >= Min.X && point.X <= Max.X && point.Y >= Min.Y)
		{
			return point.Y <= Max.Y;
		}
		return false;
	}

	public BoundingBox Duplicate()
	{
		BoundingBox box = new BoundingBox();
		box.Max = Max;
		box.Min = Min;
		return box;
	}

	object ICloneable.Clone()
	{
		return Duplicate();
	}
}
