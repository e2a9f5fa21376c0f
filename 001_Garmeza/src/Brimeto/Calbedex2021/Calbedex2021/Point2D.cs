/*
 * Immutable 2D point of doubles. Its arithmetic operators always return new instances through the
 * private Add, Subtract and Multiply, and nothing changes x or y after construction.
 */
using System;

public sealed class Point2D
{
	private readonly double x;

	private readonly double y;

	public Point2D(double x, double y)
	{
		this.x = x;
		this.y = y;
	}

	internal double GetX()
	{
		return x;
	}

	internal double GetY()
	{
		return y;
	}

	public override string ToString()
	{
		return string.Format(ResourceStrings.LookupString(-337324906), x, y);
	}

	/// <summary>
	/// Scaling works in either operand order and both orders call Multiply. For example, 2 * (1.5,
	/// -3) gives (3, -6).
	/// </summary>
	public static Point2D operator *(double factor, Point2D point)
	{
		// Point2D does not overload ==, so this is a reference null check and does not recurse
		// into the operator.
		if (point == null)
		{
			throw new ArgumentNullException(ResourceStrings.LookupString(-337324921));
		}
		return point.Multiply(factor);
	}

	public static Point2D operator *(Point2D point, double factor)
	{
		if (point == null)
		{
			throw new ArgumentNullException(ResourceStrings.LookupString(-337324806));
		}
		return point.Multiply(factor);
	}

	/// <summary>
	/// A null left operand throws, but a null right operand returns null instead of throwing. For
	/// example, (1, 2) - (0.5, 0.5) gives (0.5, 1.5).
	/// </summary>
	public static Point2D operator -(Point2D left, Point2D right)
	{
		if (left == null)
		{
			throw new ArgumentNullException(ResourceStrings.LookupString(-337324819));
		}
		if (right == null)
		{
			return null;
		}
		return left.Subtract(right);
	}

	public static Point2D operator +(Point2D left, Point2D right)
	{
		if (left == null)
		{
			throw new ArgumentNullException(ResourceStrings.LookupString(-337324832));
		}
		if (right == null)
		{
			return null;
		}
		return left.Add(right);
	}

	private Point2D Subtract(Point2D other)
	{
		if (other == null)
		{
			throw new ArgumentNullException(ResourceStrings.LookupString(-337324837));
		}
		return new Point2D(x - other.GetX(), y - other.GetY());
	}

	private Point2D Add(Point2D other)
	{
		if (other == null)
		{
			throw new ArgumentNullException(ResourceStrings.LookupString(-337324850));
		}
		return new Point2D(x + other.GetX(), y + other.GetY());
	}

	private Point2D Multiply(double factor)
	{
		return new Point2D(x * factor, y * factor);
	}

	public void Round()
	{
		UnitConverter.ToInternalDistance(y);
		UnitConverter.ToInternalDistance(x);
	}
}
