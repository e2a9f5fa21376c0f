/*
 * Integer 2D point: double inputs, optionally multiplied by a scale first, are rounded to the
 * nearest long. Equality, Equals, + and - all work component by component.
 */
using System;

internal struct LongPoint
{
	public long X;

	public long Y;

	public LongPoint(LongPoint point)
	{
		this.X = point.X;
		this.Y = point.Y;
	}

	public LongPoint(long x, long y)
	{
		this.X = x;
		this.Y = y;
	}

	public LongPoint(double x, double y)
	{
		// Math.Round rounds half to even by default, so 2.5 becomes 2 and 3.5 becomes 4.
		this.X = (long)Math.Round(x);
		this.Y = (long)Math.Round(y);
	}

	public LongPoint(Vector2D2 point)
	{
		this.X = (long)Math.Round(point.X);
		this.Y = (long)Math.Round(point.Y);
	}

	public LongPoint(LongPoint point, double scale)
	{
		// Scales before rounding: (3, 4) with scale 0.5 gives (1.5, 2), which rounds to (2, 2).
		this.X = (long)Math.Round(point.X * scale);
		this.Y = (long)Math.Round(point.Y * scale);
	}

	public LongPoint(Vector2D2 point, double scale)
	{
		this.X = (long)Math.Round(point.X * scale);
		this.Y = (long)Math.Round(point.Y * scale);
	}

	public static bool operator ==(LongPoint left, LongPoint right)
	{
		return left.X == right.X && left.Y == right.Y;
	}

	public static bool operator !=(LongPoint left, LongPoint right)
	{
		return left.X != right.X || left.Y != right.Y;
	}

	public static LongPoint operator +(LongPoint left, LongPoint right)
	{
		return new LongPoint(left.X + right.X, left.Y + right.Y);
	}

	public static LongPoint operator -(LongPoint left, LongPoint right)
	{
		return new LongPoint(left.X - right.X, left.Y - right.Y);
	}

	public override string ToString()
	{
		return string.Format(ResourceStrings.LookupString(-337367607), this.X, this.Y);
	}

	public override bool Equals(object obj)
	{
		// Only a boxed LongPoint can match; any other type, or null, gives false.
		if (obj != null && obj is LongPoint)
		{
			LongPoint other = (LongPoint)obj;
			return this == other;
		}
		return false;
	}

	public override int GetHashCode()
	{
		return 0;
	}
}
