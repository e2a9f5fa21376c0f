/*
 * A two-component single-precision vector value type. Arithmetic operators all work component by
 * component. Geometric helpers are built on those operators: length, distance, dot, cross,
 * rotation, normalization and the signed turn angle at a vertex. Swizzle properties repeat or
 * reorder X and Y into new Float2 or Vector32 values. Text formatting and parsing use
 * NumberFormats.Culture, and equality compares the float components exactly.
 */
using System;

public struct Float2
{
	public Float2(float aX, float aY)
	{
		this.X = aX;
		this.Y = aY;
	}

	[Obsolete("Use Double2.ToFloat2 instead to be more explicit")]
	public Float2(Vector2D aValue)
	{
		// Each double is narrowed to float, so precision beyond single precision is lost.
		this.X = (float)aValue.X;
		this.Y = (float)aValue.Y;
	}

	public static Float2 Zero()
	{
		return new Float2(0f, 0f);
	}

	public Vector2D ToDouble2()
	{
		return new Vector2D((double)this.X, (double)this.Y);
	}

	public override string ToString()
	{
		return this.X.ToString(NumberFormats.Culture) + ResourceStrings.LookupString(-337367599) + this.Y.ToString(NumberFormats.Culture);
	}

	public string ToString4(string aFormat)
	{
		return this.X.ToString(aFormat, NumberFormats.Culture) + ResourceStrings.LookupString(-337367599) + this.Y.ToString(aFormat, NumberFormats.Culture);
	}

	[Swizzle]
	public Float2 Copy
	{
		get
		{
			return this;
		}

		set
		{
			// Assigning through this setter replaces the whole struct, both X and Y, in the
			// variable it is called on.
			this = value;
		}
	}

	[Swizzle]
	public Float2 Swapped
	{
		get
		{
			return new Float2(this.Y, this.X);
		}

		set
		{
			// The setter crosses over the components, so value's X lands in Y and value's Y lands
			// in X.
			this.Y = value.X;
			this.X = value.Y;
		}
	}

	[Swizzle]
	public Float2 XX
	{
		get
		{
			return new Float2(this.X, this.X);
		}
	}

	[Swizzle]
	public Float2 YY
	{
		get
		{
			return new Float2(this.Y, this.Y);
		}
	}

	[Swizzle]
	public Vector32 XXY
	{
		get
		{
			return new Vector32(this.X, this.X, this.Y);
		}
	}

	[Swizzle]
	public Vector32 XYX
	{
		get
		{
			return new Vector32(this.X, this.Y, this.X);
		}
	}

	[Swizzle]
	public Vector32 YXX
	{
		get
		{
			return new Vector32(this.Y, this.X, this.X);
		}
	}

	[Swizzle]
	public Vector32 YYX
	{
		get
		{
			return new Vector32(this.Y, this.Y, this.X);
		}
	}

	[Swizzle]
	public Vector32 YXY
	{
		get
		{
			return new Vector32(this.Y, this.X, this.Y);
		}
	}

	[Swizzle]
	public Vector32 XYY
	{
		get
		{
			return new Vector32(this.X, this.Y, this.Y);
		}
	}

	[Swizzle]
	public Vector32 XXX
	{
		get
		{
			return new Vector32(this.X, this.X, this.X);
		}
	}

	[Swizzle]
	public Vector32 YYY
	{
		get
		{
			return new Vector32(this.Y, this.Y, this.Y);
		}
	}

	public static Float2 operator +(Float2 Value1, Float2 Value2)
	{
		return new Float2(Value1.X + Value2.X, Value1.Y + Value2.Y);
	}

	public static Float2 operator -(Float2 Value1, Float2 Value2)
	{
		return new Float2(Value1.X - Value2.X, Value1.Y - Value2.Y);
	}

	public static Float2 operator -(Float2 Value)
	{
		return new Float2(-Value.X, -Value.Y);
	}

	public static Float2 operator *(Float2 Value, float aScale)
	{
		return new Float2(Value.X * aScale, Value.Y * aScale);
	}

	public static Float2 operator *(Float2 Value1, Float2 Value2)
	{
		return new Float2(Value1.X * Value2.X, Value1.Y * Value2.Y);
	}

	public static Float2 operator /(Float2 Value1, Float2 Value2)
	{
		// No zero check is made, so a zero divisor component gives infinity or NaN under IEEE
		// float rules.
		return new Float2(Value1.X / Value2.X, Value1.Y / Value2.Y);
	}

	public static Float2 operator /(Float2 Value, float aScale)
	{
		return new Float2(Value.X / aScale, Value.Y / aScale);
	}

	public override bool Equals(object obj)
	{
		// A null or non-Float2 argument returns false. A value with a NaN component is unequal
		// even to itself, because NaN compares false.
		return obj is Float2 && this == (Float2)obj;
	}

	public static bool operator ==(Float2 Value1, Float2 Value2)
	{
		return Value1.X == Value2.X && Value1.Y == Value2.Y;
	}

	public static bool operator !=(Float2 Value1, Float2 Value2)
	{
		return Value1.X != Value2.X || Value1.Y != Value2.Y;
	}

	public override int GetHashCode()
	{
		return HashCombiner.Combine(new int[]
		{
			this.X.GetHashCode(),
			this.Y.GetHashCode()
		});
	}

	public bool IsFinite()
	{
		return !float.IsNaN(this.X) && !float.IsInfinity(this.X) && !float.IsNaN(this.Y) && !float.IsInfinity(this.Y);
	}

	public float LengthSquared()
	{
		return this.X * this.X + this.Y * this.Y;
	}

	public float Length()
	{
		// The squared sum is computed in float before the square root in double, so (3,4) gives 25
		// and then 5.
		return (float)Math.Sqrt((double)(this.X * this.X + this.Y * this.Y));
	}

	public float Distance(Float2 aValue)
	{
		return (aValue - this).Length();
	}

	public float DistanceSquared(Float2 aValue)
	{
		return (aValue - this).LengthSquared();
	}

	public float Dot(Float2 aValue)
	{
		return this.X * aValue.X + this.Y * aValue.Y;
	}

	public static float Cross(Float2 Value1, Float2 Value2)
	{
		// This is the z component of the 3D cross product. It is positive when Value2 lies
		// counterclockwise of Value1, so (1,0) and (0,1) give 1.
		return Value1.X * Value2.Y - Value1.Y * Value2.X;
	}

	public static float Dot(Float2 Value1, Float2 Value2)
	{
		return Value1.Dot(Value2);
	}

	public static Float2 Lerp(Float2 start, Float2 end, float percent)
	{
		// The percent is not clamped. A value of 0 yields start, 1 yields end, and values outside
		// that range extrapolate.
		return start * (1f - percent) + end * percent;
	}

	public void Rotate(float angle)
	{
		// The old X is kept because X is overwritten before Y is computed from it. The angle is in
		// radians, so (1,0) rotated by pi/2 gives about (0,1).
		float x = this.X;
		this.X = (float)Math.Cos((double)angle) * x - (float)Math.Sin((double)angle) * this.Y;
		this.Y = (float)Math.Sin((double)angle) * x + (float)Math.Cos((double)angle) * this.Y;
	}

	public static Float2 Normalized(Float2 aValue)
	{
		float length = aValue.Length();
		// A zero-length input gives a zero vector instead of dividing by zero.
		float scale = (length == 0f) ? 0f : (1f / length);
		return new Float2(aValue.X * scale, aValue.Y * scale);
	}

	public static float DistanceSquared(Float2 d1, Float2 d2)
	{
		Float2 delta = d2 - d1;
		return delta.X * delta.X + delta.Y * delta.Y;
	}

	public void Normalize()
	{
		float length = this.Length();
		float inverseLength = (length == 0f) ? 0f : (1f / length);
		this.X *= inverseLength;
		this.Y *= inverseLength;
	}

	public static float SignedAngle(Float2 vertex1, Float2 vertex2, Float2 vertex3)
	{
		Float2 a = Float2.Normalized(vertex2 - vertex1);
		Float2 b = Float2.Normalized(vertex3 - vertex2);
		// Clamping keeps Acos defined when rounding pushes the dot product slightly outside
		// [-1,1]. For (0,0), (1,0), (1,1), a=(1,0) and b=(0,1), giving pi/2, and the positive
		// cross keeps it positive. Coincident vertices normalize to zero, so the dot is 0 and the
		// result is pi/2.
		float unsignedAngle = (float)Math.Acos(Math.Min(Math.Max((double)a.Dot(b), -1.0), 1.0));
		if (Float2.Cross(a, b) < 0f)
		{
			return -unsignedAngle;
		}

		return unsignedAngle;
	}

	public static Float2 Parse(string aValue)
	{
		try
		{
			// The string is split at the first space only, so "1.5 2" gives (1.5,2). An input like
			// "1 2 3" fails on "2 3", and input with no space or a null input also fails. Every
			// failure is swallowed and reported as the ArgumentException below.
			int spaceIndex = aValue.IndexOf(' ');
			if (spaceIndex != -1)
			{
				float aX = float.Parse(aValue.Substring(0, spaceIndex), NumberFormats.Culture);
				float aY = float.Parse(aValue.Substring(spaceIndex + 1, aValue.Length - (spaceIndex + 1)), NumberFormats.Culture);
				return new Float2(aX, aY);
			}
		}
		catch
		{
		}

		throw new ArgumentException(ResourceStrings.LookupString(-337305939) + aValue + ResourceStrings.LookupString(-337305859));
	}

	/// <summary>
	/// The components are public mutable fields, so Rotate and Normalize change the struct in
	/// place.
	/// </summary>
	public float X;

	public float Y;
}
