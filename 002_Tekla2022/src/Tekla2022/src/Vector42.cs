/*
 * A four-float vector value type with component-wise arithmetic, equality, dot product, linear
 * interpolation and text round-tripping through culture-invariant number formatting. Two- and
 * three-component swizzle properties read components in any order; those with distinct components
 * can also write back into the matching fields. Parse splits on the Separators array and fills all
 * four fields, turning any failure into an ArgumentException.
 */
using System;

public struct Vector42
{
	public float X;
	public float Y;
	public float Z;
	public float W;

	/// <summary>
	/// Shared by every Parse call.
	/// </summary>
	private static char[] Separators = new char[] { ',' };

	public Vector42(Vector3 xyz, float w)
	{
		X = xyz.X;
		Y = xyz.Y;
		Z = xyz.Z;
		W = w;
	}

	/// <summary>
	/// Each component is explicitly cast to float, so precision can be lost if Vector32 holds a
	/// wider type.
	/// </summary>
	public Vector42(Vector32 xyz, float w)
	{
		X = (float)xyz.X;
		Y = (float)xyz.Y;
		Z = (float)xyz.Z;
		W = w;
	}

	public Vector42(float x, float y, float z, float w)
	{
		X = x;
		Y = y;
		Z = z;
		W = w;
	}

	public static Vector42 Zero()
	{
		return new Vector42(0f, 0f, 0f, 0f);
	}

	public override string ToString()
	{
		// Uses invariant culture so the decimal mark does not change with the machine's locale.
		return X.ToString(Culture.Invariant) + StringPool.GetString(744417011) + Y.ToString(Culture.Invariant) + StringPool.GetString(744417011) + Z.ToString(Culture.Invariant) + StringPool.GetString(744417011) + W.ToString(Culture.Invariant);
	}

	public string ToString2(string format)
	{
		return X.ToString(format, Culture.Invariant) + StringPool.GetString(744417011) + Y.ToString(format, Culture.Invariant) + StringPool.GetString(744417011) + Z.ToString(format, Culture.Invariant) + StringPool.GetString(744417011) + W.ToString(format, Culture.Invariant);
	}

	[Swizzle]
	public Float2 XY
	{
		get
		{
			return new Float2(X, Y);
		}
		set
		{
			X = value.X;
			Y = value.Y;
		}
	}

	[Swizzle]
	public Float2 XZ
	{
		get
		{
			return new Float2(X, Z);
		}
		// Writes value.X into X and value.Y into Z, so XZ = new Float2(1, 2) sets X=1 and Z=2 and
		// leaves Y and W unchanged.
		set
		{
			X = value.X;
			Z = value.Y;
		}
	}

	[Swizzle]
	public Float2 YX
	{
		get
		{
			return new Float2(Y, X);
		}
		set
		{
			Y = value.X;
			X = value.Y;
		}
	}

	[Swizzle]
	public Float2 YZ
	{
		get
		{
			return new Float2(Y, Z);
		}
		set
		{
			Y = value.X;
			Z = value.Y;
		}
	}

	[Swizzle]
	public Float2 ZX
	{
		get
		{
			return new Float2(Z, X);
		}
		set
		{
			Z = value.X;
			X = value.Y;
		}
	}

	[Swizzle]
	public Float2 ZY
	{
		get
		{
			return new Float2(Z, Y);
		}
		set
		{
			Z = value.X;
			Y = value.Y;
		}
	}

	/// <summary>
	/// Swizzles that repeat a component have no setter, since one field would receive two values.
	/// </summary>
	[Swizzle]
	public Float2 XX => new Float2(X, X);

	[Swizzle]
	public Float2 YY => new Float2(Y, Y);

	[Swizzle]
	public Float2 ZZ => new Float2(Z, Z);

	[Swizzle]
	public Vector3 XYZ => new Vector3(X, Y, Z);

	[Swizzle]
	public Vector3 XZY => new Vector3(X, Z, Y);

	[Swizzle]
	public Vector3 YZX => new Vector3(Y, Z, X);

	[Swizzle]
	public Vector3 YXZ => new Vector3(Y, X, Z);

	[Swizzle]
	public Vector3 ZXY => new Vector3(Z, X, Y);

	[Swizzle]
	public Vector3 ZYX => new Vector3(Z, Y, X);

	[Swizzle]
	public Vector3 XXY => new Vector3(X, X, Y);

	[Swizzle]
	public Vector3 XYX => new Vector3(X, Y, X);

	[Swizzle]
	public Vector3 YXX => new Vector3(Y, X, X);

	[Swizzle]
	public Vector3 XXZ => new Vector3(X, X, Z);

	[Swizzle]
	public Vector3 XZX => new Vector3(X, Z, X);

	[Swizzle]
	public Vector3 ZXX => new Vector3(Z, X, X);

	[Swizzle]
	public Vector3 YYX => new Vector3(Y, Y, X);

	[Swizzle]
	public Vector3 YXY => new Vector3(Y, X, Y);

	[Swizzle]
	public Vector3 XYY => new Vector3(X, Y, Y);

	[Swizzle]
	public Vector3 YYZ => new Vector3(Y, Y, Z);

	[Swizzle]
	public Vector3 YZY => new Vector3(Y, Z, Y);

	[Swizzle]
	public Vector3 ZYY => new Vector3(Z, Y, Y);

	[Swizzle]
	public Vector3 ZZX => new Vector3(Z, Z, X);

	[Swizzle]
	public Vector3 ZXZ => new Vector3(Z, X, Z);

	[Swizzle]
	public Vector3 XZZ => new Vector3(X, Z, Z);

	[Swizzle]
	public Vector3 ZZY => new Vector3(Z, Z, Y);

	[Swizzle]
	public Vector3 ZYZ => new Vector3(Z, Y, Z);

	[Swizzle]
	public Vector3 YZZ => new Vector3(Y, Z, Z);

	public static Vector42 operator +(Vector42 left, Vector42 right)
	{
		return new Vector42(left.X + right.X, left.Y + right.Y, left.Z + right.Z, left.W + right.W);
	}

	public static Vector42 operator -(Vector42 left, Vector42 right)
	{
		return new Vector42(left.X - right.X, left.Y - right.Y, left.Z - right.Z, left.W - right.W);
	}

	public static Vector42 operator -(Vector42 u)
	{
		return new Vector42(-u.X, -u.Y, -u.Z, -u.W);
	}

	public static Vector42 operator *(Vector42 left, float right)
	{
		return new Vector42(left.X * right, left.Y * right, left.Z * right, left.W * right);
	}

	/// <summary>
	/// Mirrors the vector-times-scalar form so 2f * v and v * 2f give the same result.
	/// </summary>
	public static Vector42 operator *(float left, Vector42 right)
	{
		return new Vector42(right.X * left, right.Y * left, right.Z * left, right.W * left);
	}

	public override bool Equals(object right)
	{
		if (!(right is Vector42))
		{
			return false;
		}
		return this == (Vector42)right;
	}

	public static bool operator ==(Vector42 left, Vector42 right)
	{
		// Exact float comparison with no tolerance; a NaN component makes this false even when a
		// vector is compared with itself.
		if (left.X == right.X && left.Y == right.Y && left.Z == right.Z)
		{
			return left.W == right.W;
		}
		return false;
	}

	public static bool operator !=(Vector42 left, Vector42 right)
	{
		// Negation of == written out, so the same exact-compare and NaN rules apply.
		if (left.X == right.X && left.Y == right.Y && left.Z == right.Z)
		{
			return left.W != right.W;
		}
		return true;
	}

	public override int GetHashCode()
	{
		// Combines the four component hashes in X, Y, Z, W order, so vectors that are == give
		// equal hashes.
		return HashUtilities.ComputeHash(new int[4]
		{
			X.GetHashCode(),
			Y.GetHashCode(),
			Z.GetHashCode(),
			W.GetHashCode()
		});
	}

	public float Dot(Vector42 other)
	{
		// Example: (1,2,3,4)·(1,0,0,1) = 1 + 4 = 5; W takes part like the other components.
		return X * other.X + Y * other.Y + Z * other.Z + W * other.W;
	}

	public static Vector42 Lerp(Vector42 from, Vector42 to, float amount)
	{
		// amount is not clamped. Example: from (0,0,0,0) to (10,20,0,4) with amount 0.25 gives
		// (2.5,5,0,1), while 2 extrapolates to (20,40,0,8).
		return from * (1f - amount) + to * amount;
	}

	public static Vector42 Parse(string input)
	{
		try
		{
			// Extra parts after the fourth are ignored. Fewer than four parts throw
			// IndexOutOfRangeException, which the catch below turns into an ArgumentException.
			string[] parts = input.Split(Separators);
			Vector42 result = default(Vector42);
			string[] values = parts;
			float x = float.Parse(values[0], Culture.Invariant);
			float y = float.Parse(values[1], Culture.Invariant);
			result.Z = float.Parse(values[2], Culture.Invariant);
			result.W = float.Parse(values[3], Culture.Invariant);
			result.X = x;
			result.Y = y;
			// The result is returned only after all four components parse.
			return result;
		}
		catch
		{
		}
		// Reached for null input, missing parts or unparsable numbers; the bad input text is
		// embedded in the message.
		throw new ArgumentException(StringPool.GetString(744478112) + input + StringPool.GetString(744477451));
	}
}
