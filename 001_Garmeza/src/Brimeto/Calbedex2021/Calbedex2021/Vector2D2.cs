/// <summary>
/// Mutable 2D vector of doubles, built from coordinates, another vector or a LongPoint, optionally
/// scaled. == and != treat coordinates as equal when MathUtils.IsZero accepts their difference, and
/// Equals uses ==. GetHashCode returns 0, so values that are equal within that tolerance still hash
/// alike.
/// </summary>
internal struct Vector2D2
{
	public double X;

	public double Y;

	public Vector2D2(Vector2D2 other)
	{
		X = other.X;
		Y = other.Y;
	}

	public Vector2D2(LongPoint point)
	{
		X = point.X;
		Y = point.Y;
	}

	public Vector2D2(Vector2D2 other, double scale)
	{
		X = other.X * scale;
		Y = other.Y * scale;
	}

	public Vector2D2(LongPoint point, double scale)
	{
		X = point.X * scale;
		Y = point.Y * scale;
	}

	public Vector2D2(long x, long y)
	{
		X = x;
		Y = y;
	}

	public Vector2D2(double x, double y)
	{
		X = x;
		Y = y;
	}

	[SchemaVersion(1)]
	public string FormatCoordinates(int decimals)
	{
		// First builds a format string from a template and the digit count, then applies it to X
		// and Y.
		string format = string.Format(ResourceStrings.LookupString(-337368008), decimals, decimals);
		return string.Format(format, X, Y);
	}

	public static bool operator ==(Vector2D2 left, Vector2D2 right)
	{
		if (!MathUtils.IsZero(left.X - right.X))
		{
			return false;
		}
		if (MathUtils.IsZero(left.Y - right.Y))
		{
			return true;
		}
		return false;
	}

	public static bool operator !=(Vector2D2 left, Vector2D2 right)
	{
		if (!MathUtils.IsZero(left.X - right.X))
		{
			return true;
		}
		if (!MathUtils.IsZero(left.Y - right.Y))
		{
			return true;
		}
		return false;
	}

	[SchemaVersion(2)]
	public override bool Equals(object obj)
	{
		if (obj != null && obj is Vector2D2)
		{
			Vector2D2 other = (Vector2D2)obj;
			return this == other;
		}
		return false;
	}

	public void Negate()
	{
		X = -X;
		Y = -Y;
	}

	public override int GetHashCode()
	{
		return 0;
	}
}
