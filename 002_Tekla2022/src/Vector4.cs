/// <summary>
/// Holds four double components and offers component-wise arithmetic, exact equality, linear
/// interpolation, text conversion and swizzle views. Swizzle properties copy two or three of X, Y
/// and Z into a Point2D or a Vector32, and W never appears in them. The two-component swizzles with
/// distinct fields also have setters that write back into the named fields, while the others are
/// read-only. ToString and Format join the components with a pooled separator string, while Parse
/// splits on commas and reads the first four parts with the same format provider. Every operator
/// returns a new value and leaves its operands unchanged.
/// </summary>
public struct Vector4
{
	public double X;

	public double Y;

	public double Z;

	public double W;

	/// <summary>
	/// Shared by every Parse call, so commas are the only characters that split the text.
	/// </summary>
	private static char[] separators = new char[] { ',' };

	public Vector4(double x, double y, double z, double w)
	{
		X = x;
		Y = y;
		Z = z;
		W = w;
	}

	/// <summary>
	/// Takes X, Y and Z from xyz and W separately, so new Vector4(v.Xyz, v.W) rebuilds v.
	/// </summary>
	public Vector4(Vector32 xyz, double w)
	{
		X = xyz.X;
		Y = xyz.Y;
		Z = xyz.Z;
		W = w;
	}

	public static Vector4 Zero()
	{
		return new Vector4(0.0, 0.0, 0.0, 0.0);
	}

	public override string ToString()
	{
		// Seven pieces: the four invariant-formatted components in X, Y, Z, W order, with the same
		// pooled separator between each pair.
		return string.Concat(new string[7] { X.ToString((System.IFormatProvider)Culture.Invariant), StringPool.GetString(744417011), Y.ToString((System.IFormatProvider)Culture.Invariant), StringPool.GetString(744417011), Z.ToString((System.IFormatProvider)Culture.Invariant), StringPool.GetString(744417011), W.ToString((System.IFormatProvider)Culture.Invariant) });
	}

	public string Format(string format)
	{
		// One numeric format string applies to all four components, so "F1" formats each of them
		// to one decimal place.
		return string.Concat(new string[7] { X.ToString(format, (System.IFormatProvider)Culture.Invariant), StringPool.GetString(744417011), Y.ToString(format, (System.IFormatProvider)Culture.Invariant), StringPool.GetString(744417011), Z.ToString(format, (System.IFormatProvider)Culture.Invariant), StringPool.GetString(744417011), W.ToString(format, (System.IFormatProvider)Culture.Invariant) });
	}

	public Vector42 ToFloatVector()
	{
		// Each component is narrowed to float, which keeps about seven significant digits;
		// magnitudes beyond the float range become infinity.
		return new Vector42((float)X, (float)Y, (float)Z, (float)W);
	}

	[Swizzle]
	public Point2D Xy
	{
		get
		{
			return new Point2D(X, Y);
		}
		set
		{
			X = value.X;
			Y = value.Y;
		}
	}

	[Swizzle]
	public Point2D Xz
	{
		get
		{
			return new Point2D(X, Z);
		}
		// The setter maps value.X to X and value.Y to Z, matching the getter's order.
		set
		{
			X = value.X;
			Z = value.Y;
		}
	}

	[Swizzle]
	public Point2D Yx
	{
		get
		{
			return new Point2D(Y, X);
		}
		// The pair is written back swapped: value.X goes to Y and value.Y goes to X.
		set
		{
			Y = value.X;
			X = value.Y;
		}
	}

	[Swizzle]
	public Point2D Yz
	{
		get
		{
			return new Point2D(Y, Z);
		}
		set
		{
			Y = value.X;
			Z = value.Y;
		}
	}

	[Swizzle]
	public Point2D Zx
	{
		get
		{
			return new Point2D(Z, X);
		}
		set
		{
			Z = value.X;
			X = value.Y;
		}
	}

	[Swizzle]
	public Point2D Zy
	{
		get
		{
			return new Point2D(Z, Y);
		}
		set
		{
			Z = value.X;
			Y = value.Y;
		}
	}

	/// <summary>
	/// Swizzles that repeat a component are read-only.
	/// </summary>
	[Swizzle]
	public Point2D Xx
	{
		get
		{
			return new Point2D(X, X);
		}
	}

	[Swizzle]
	public Point2D Yy
	{
		get
		{
			return new Point2D(Y, Y);
		}
	}

	[Swizzle]
	public Point2D Zz
	{
		get
		{
			return new Point2D(Z, Z);
		}
	}

	/// <summary>
	/// Drops W; the Vector32-plus-w constructor is its inverse.
	/// </summary>
	[Swizzle]
	public Vector32 Xyz
	{
		get
		{
			return new Vector32(X, Y, Z);
		}
	}

	[Swizzle]
	public Vector32 Xzy
	{
		get
		{
			return new Vector32(X, Z, Y);
		}
	}

	[Swizzle]
	public Vector32 Yzx
	{
		get
		{
			return new Vector32(Y, Z, X);
		}
	}

	[Swizzle]
	public Vector32 Yxz
	{
		get
		{
			return new Vector32(Y, X, Z);
		}
	}

	[Swizzle]
	public Vector32 Zxy
	{
		get
		{
			return new Vector32(Z, X, Y);
		}
	}

	[Swizzle]
	public Vector32 Zyx
	{
		get
		{
			return new Vector32(Z, Y, X);
		}
	}

	[Swizzle]
	public Vector32 Xxy
	{
		get
		{
			return new Vector32(X, X, Y);
		}
	}

	[Swizzle]
	public Vector32 Xyx
	{
		get
		{
			return new Vector32(X, Y, X);
		}
	}

	[Swizzle]
	public Vector32 Yxx
	{
		get
		{
			return new Vector32(Y, X, X);
		}
	}

	[Swizzle]
	public Vector32 Xxz
	{
		get
		{
			return new Vector32(X, X, Z);
		}
	}

	[Swizzle]
	public Vector32 Xzx
	{
		get
		{
			return new Vector32(X, Z, X);
		}
	}

	[Swizzle]
	public Vector32 Zxx
	{
		get
		{
			return new Vector32(Z, X, X);
		}
	}

	[Swizzle]
	public Vector32 Yyx
	{
		get
		{
			return new Vector32(Y, Y, X);
		}
	}

	[Swizzle]
	public Vector32 Yxy
	{
		get
		{
			return new Vector32(Y, X, Y);
		}
	}

	[Swizzle]
	public Vector32 Xyy
	{
		get
		{
			return new Vector32(X, Y, Y);
		}
	}

	[Swizzle]
	public Vector32 Yyz
	{
		get
		{
			return new Vector32(Y, Y, Z);
		}
	}

	[Swizzle]
	public Vector32 Yzy
	{
		get
		{
			return new Vector32(Y, Z, Y);
		}
	}

	[Swizzle]
	public Vector32 Zyy
	{
		get
		{
			return new Vector32(Z, Y, Y);
		}
	}

	[Swizzle]
	public Vector32 Zzx
	{
		get
		{
			return new Vector32(Z, Z, X);
		}
	}

	[Swizzle]
	public Vector32 Zxz
	{
		get
		{
			return new Vector32(Z, X, Z);
		}
	}

	[Swizzle]
	public Vector32 Xzz
	{
		get
		{
			return new Vector32(X, Z, Z);
		}
	}

	[Swizzle]
	public Vector32 Zzy
	{
		get
		{
			return new Vector32(Z, Z, Y);
		}
	}

	[Swizzle]
	public Vector32 Zyz
	{
		get
		{
			return new Vector32(Z, Y, Z);
		}
	}

	[Swizzle]
	public Vector32 Yzz
	{
		get
		{
			return new Vector32(Y, Z, Z);
		}
	}

	public static Vector4 operator +(Vector4 left, Vector4 right)
	{
		return new Vector4(left.X + right.X, left.Y + right.Y, left.Z + right.Z, left.W + right.W);
	}

	public static Vector4 operator -(Vector4 left, Vector4 right)
	{
		return new Vector4(left.X - right.X, left.Y - right.Y, left.Z - right.Z, left.W - right.W);
	}

	public static Vector4 operator -(Vector4 value)
	{
		return new Vector4(-value.X, -value.Y, -value.Z, -value.W);
	}

	public static Vector4 operator *(Vector4 vector, double scale)
	{
		return new Vector4(vector.X * scale, vector.Y * scale, vector.Z * scale, vector.W * scale);
	}

	/// <summary>
	/// Gives the same result as vector * scale, so the scalar can be on either side.
	/// </summary>
	public static Vector4 operator *(double scale, Vector4 vector)
	{
		return new Vector4(vector.X * scale, vector.Y * scale, vector.Z * scale, vector.W * scale);
	}

	public override bool Equals(object obj)
	{
		// A boxed Vector4 is compared through ==; any other type, or null, gives false.
		if (obj is Vector4 other)
		{
			return this == other;
		}
		return false;
	}

	public static bool operator ==(Vector4 left, Vector4 right)
	{
		// Exact comparison with no tolerance, so a NaN component makes a vector unequal even to
		// itself.
		if (left.X == right.X && left.Y == right.Y && left.Z == right.Z)
		{
			return left.W == right.W;
		}
		return false;
	}

	public static bool operator !=(Vector4 left, Vector4 right)
	{
		// Kept as the exact negation of ==.
		if (left.X == right.X && left.Y == right.Y && left.Z == right.Z)
		{
			return !(left.W == right.W);
		}
		return true;
	}

	public override int GetHashCode()
	{
		// Combines the hashes of the same four components that == compares.
		return HashUtilities.ComputeHash(new int[4]
		{
			X.GetHashCode(),
			Y.GetHashCode(),
			Z.GetHashCode(),
			W.GetHashCode()
		});
	}

	public static Vector4 Lerp(Vector4 from, Vector4 to, double amount)
	{
		// Not clamped: from (0,0,0,0) to (10,20,30,40) gives (2.5,5,7.5,10) at 0.25 and
		// (20,40,60,80) at 2.
		return from * (1.0 - amount) + to * amount;
	}

	public static Vector4 Parse(string text)
	{
		try
		{
			Vector4 result = default(Vector4);
			// Parts after the fourth are ignored, so "1,2,3,4,5" parses as (1,2,3,4).
			string[] parts = text.Split(separators);
			result.X = double.Parse(parts[0], (System.IFormatProvider)Culture.Invariant);
			result.Y = double.Parse(parts[1], (System.IFormatProvider)Culture.Invariant);
			result.Z = double.Parse(parts[2], (System.IFormatProvider)Culture.Invariant);
			result.W = double.Parse(parts[3], (System.IFormatProvider)Culture.Invariant);
			return result;
		}
		catch
		{
		}
		// Reached only when a step above threw, such as on null text, fewer than four parts or an
		// unparsable number; the original text is embedded in the message.
		throw new System.ArgumentException(StringPool.GetString(744478112) + text + StringPool.GetString(744477358));
	}
}
