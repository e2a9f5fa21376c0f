/*
 * A mutable four-component double vector with component-wise arithmetic, exact equality and
 * comma-separated text in the invariant culture. ToString writes the same four-number format that
 * Parse reads. Swizzle properties return new Vector2D or Vector3D values built from X, Y and Z in
 * the listed order, and never touch W. Only the two-component swizzles of two distinct axes have
 * setters, which write the pair back into this instance.
 */
using System;
using System.Globalization;

public struct Vector42
{
    public double X;
    public double Y;
    public double Z;
    /// <summary>
    /// W goes through arithmetic, equality, hashing and text like the other components, but no
    /// swizzle reads or writes it.
    /// </summary>
    public double W;

    /// <summary>
    /// Separator that Parse splits on. It matches the commas that ToString and ToString5 place
    /// between components.
    /// </summary>
    private static char[] sep = new char[] { ',' };

    public Vector42(double x, double y, double z, double w)
    {
        this.X = x;
        this.Y = y;
        this.Z = z;
        this.W = w;
    }

    /// <summary>
    /// Takes X, Y and Z from the Vector3D and adds w. For example, (1,2,3) with w 4 gives
    /// (1,2,3,4).
    /// </summary>
    public Vector42(Vector3D p, double w)
    {
        this.X = p.X;
        this.Y = p.Y;
        this.Z = p.Z;
        this.W = w;
    }

    /// <summary>
    /// Builds a new all-zero value on each call, the same as default(Vector42).
    /// </summary>
    public static Vector42 Zero()
    {
        return new Vector42(0, 0, 0, 0);
    }

    public override string ToString()
    {
        // The invariant culture always uses '.' as the decimal mark, so no component adds a comma
        // that would clash with the separator. For example, (1.5,2,0,-1) gives "1.5,2,0,-1".
        return this.X.ToString(NumberFormatInfo.InvariantInfo) + "," + this.Y.ToString(NumberFormatInfo.InvariantInfo) +
               "," + this.Z.ToString(NumberFormatInfo.InvariantInfo) + "," + this.W.ToString(NumberFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// Applies the numeric format string spec to each component. For example, "F2" turns
    /// (1.5,2,0,-1) into "1.50,2.00,0.00,-1.00". A spec that adds group separators, such as "N2",
    /// writes extra commas, and Parse then splits in the wrong places.
    /// </summary>
    public string ToString5(string spec)
    {
        return this.X.ToString(spec, NumberFormatInfo.InvariantInfo) + "," + this.Y.ToString(spec, NumberFormatInfo.InvariantInfo) +
               "," + this.Z.ToString(spec, NumberFormatInfo.InvariantInfo) + "," + this.W.ToString(spec, NumberFormatInfo.InvariantInfo);
    }

    public Vector4 ToVector4F()
    {
        // Each component is narrowed to float, which keeps about seven significant digits.
        // Magnitudes beyond the float range become infinity.
        return new Vector4((float)this.X, (float)this.Y, (float)this.Z, (float)this.W);
    }
    [Swizzle]
    public Vector2D XY
    {
        get
        {
            return new Vector2D(this.X, this.Y);
        }
        set
        {
            this.X = value.X; this.Y = value.Y;
        }
    }
    [Swizzle]
    public Vector2D XZ
    {
        get
        {
            return new Vector2D(this.X, this.Z);
        }
        set
        {
            this.X = value.X; this.Z = value.Y;
        }
    }
    [Swizzle]
    public Vector2D YX
    {
        get
        {
            return new Vector2D(this.Y, this.X);
        }
        set
        {
            this.Y = value.X; this.X = value.Y;
        }
    }
    [Swizzle]
    public Vector2D YZ
    {
        get
        {
            return new Vector2D(this.Y, this.Z);
        }
        set
        {
            this.Y = value.X; this.Z = value.Y;
        }
    }
    /// <summary>
    /// A setter maps the pair back by position: for ZX, value.X goes to Z and value.Y goes to X.
    /// </summary>
    [Swizzle]
    public Vector2D ZX
    {
        get
        {
            return new Vector2D(this.Z, this.X);
        }
        set
        {
            this.Z = value.X; this.X = value.Y;
        }
    }
    [Swizzle]
    public Vector2D ZY
    {
        get
        {
            return new Vector2D(this.Z, this.Y);
        }
        set
        {
            this.Z = value.X; this.Y = value.Y;
        }
    }
    /// <summary>
    /// XX, YY and ZZ repeat one component and have only getters, because a setter would write the
    /// same field twice.
    /// </summary>
    [Swizzle]
    public Vector2D XX
    {
        get
        {
            return new Vector2D(this.X, this.X);
        }

    }
    [Swizzle]
    public Vector2D YY
    {
        get
        {
            return new Vector2D(this.Y, this.Y);
        }

    }
    [Swizzle]
    public Vector2D ZZ
    {
        get
        {
            return new Vector2D(this.Z, this.Z);
        }

    }
    /// <summary>
    /// All three-component swizzles, including the pure permutations, are read-only and leave this
    /// vector unchanged.
    /// </summary>
    [Swizzle]
    public Vector3D XYZ
    {
        get
        {
            return new Vector3D(this.X, this.Y, this.Z);
        }
    }
    [Swizzle]
    public Vector3D XZY
    {
        get
        {
            return new Vector3D(this.X, this.Z, this.Y);
        }
    }
    [Swizzle]
    public Vector3D YXZ
    {
        get
        {
            return new Vector3D(this.Y, this.X, this.Z);
        }
    }
    [Swizzle]
    public Vector3D YZX
    {
        get
        {
            return new Vector3D(this.Y, this.Z, this.X);
        }
    }
    [Swizzle]
    public Vector3D ZXY
    {
        get
        {
            return new Vector3D(this.Z, this.X, this.Y);
        }
    }
    [Swizzle]
    public Vector3D ZYX
    {
        get
        {
            return new Vector3D(this.Z, this.Y, this.X);
        }
    }
    [Swizzle]
    public Vector3D YXX
    {
        get
        {
            return new Vector3D(this.Y, this.X, this.X);
        }
    }
    [Swizzle]
    public Vector3D ZXX
    {
        get
        {
            return new Vector3D(this.Z, this.X, this.X);
        }
    }
    [Swizzle]
    public Vector3D XXY
    {
        get
        {
            return new Vector3D(this.X, this.X, this.Y);
        }
    }
    [Swizzle]
    public Vector3D YXY
    {
        get
        {
            return new Vector3D(this.Y, this.X, this.Y);
        }
    }
    [Swizzle]
    public Vector3D XXZ
    {
        get
        {
            return new Vector3D(this.X, this.X, this.Z);
        }
    }
    [Swizzle]
    public Vector3D ZXZ
    {
        get
        {
            return new Vector3D(this.Z, this.X, this.Z);
        }
    }
    [Swizzle]
    public Vector3D XYX
    {
        get
        {
            return new Vector3D(this.X, this.Y, this.X);
        }
    }
    [Swizzle]
    public Vector3D YYX
    {
        get
        {
            return new Vector3D(this.Y, this.Y, this.X);
        }
    }
    [Swizzle]
    public Vector3D XYY
    {
        get
        {
            return new Vector3D(this.X, this.Y, this.Y);
        }
    }
    [Swizzle]
    public Vector3D ZYY
    {
        get
        {
            return new Vector3D(this.Z, this.Y, this.Y);
        }
    }
    [Swizzle]
    public Vector3D YYZ
    {
        get
        {
            return new Vector3D(this.Y, this.Y, this.Z);
        }
    }
    [Swizzle]
    public Vector3D ZYZ
    {
        get
        {
            return new Vector3D(this.Z, this.Y, this.Z);
        }
    }
    [Swizzle]
    public Vector3D XZX
    {
        get
        {
            return new Vector3D(this.X, this.Z, this.X);
        }
    }
    [Swizzle]
    public Vector3D ZZX
    {
        get
        {
            return new Vector3D(this.Z, this.Z, this.X);
        }
    }
    [Swizzle]
    public Vector3D YZY
    {
        get
        {
            return new Vector3D(this.Y, this.Z, this.Y);
        }
    }
    [Swizzle]
    public Vector3D ZZY
    {
        get
        {
            return new Vector3D(this.Z, this.Z, this.Y);
        }
    }
    [Swizzle]
    public Vector3D XZZ
    {
        get
        {
            return new Vector3D(this.X, this.Z, this.Z);
        }
    }
    [Swizzle]
    public Vector3D YZZ
    {
        get
        {
            return new Vector3D(this.Y, this.Z, this.Z);
        }
    }

    /// <summary>
    /// The arithmetic operators act on each of the four components, W included, and return a new
    /// vector without changing their operands.
    /// </summary>
    public static Vector42 operator +(Vector42 left, Vector42 right)
    {
        return new Vector42(left.X + right.X, left.Y + right.Y, left.Z + right.Z, left.W + right.W);
    }
    public static Vector42 operator -(Vector42 left, Vector42 right)
    {
        return new Vector42(left.X - right.X, left.Y - right.Y, left.Z - right.Z, left.W - right.W);
    }
    public static Vector42 operator -(Vector42 v)
    {
        return new Vector42(-v.X, -v.Y, -v.Z, -v.W);
    }
    public static Vector42 operator *(Vector42 vector, double scale)
    {
        return new Vector42(vector.X * scale, vector.Y * scale, vector.Z * scale, vector.W * scale);
    }
    /// <summary>
    /// Mirrors the previous operator so that 2 * v and v * 2 give the same result.
    /// </summary>
    public static Vector42 operator *(double scale, Vector42 vector)
    {
        return new Vector42(vector.X * scale, vector.Y * scale, vector.Z * scale, vector.W * scale);
    }
    /// <summary>
    /// A non-Vector42 argument, including null, gives false. A boxed Vector42 is unboxed and
    /// compared with ==.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is Vector42)) return false;
        return this == (Vector42)obj;
    }
    public static bool operator ==(Vector42 left, Vector42 right)
    {
        // Components are compared exactly, with no tolerance. A NaN component makes a vector
        // unequal to itself, while 0.0 and -0.0 compare equal.
        return left.X == right.X && left.Y == right.Y && left.Z == right.Z && left.W == right.W;
    }
    public static bool operator !=(Vector42 left, Vector42 right)
    {
        // Written as the De Morgan counterpart of ==, so it is always that operator's negation.
        return left.X != right.X || left.Y != right.Y || left.Z != right.Z || left.W != right.W;
    }
    public override int GetHashCode()
    {
        // Combines the hash of each component through HashCombiner, in the order X, Y, Z, W.
        return HashCombiner.Combine(new int[] { X.GetHashCode(), Y.GetHashCode(), Z.GetHashCode(), W.GetHashCode() });
    }
    /// <summary>
    /// Fraction is not clamped. 0 gives a, 1 gives b, and values outside 0 to 1 extrapolate. For
    /// example, 0.25 between (0,0,0,0) and (4,8,0,4) gives (1,2,0,1), and 2 gives 2b - a.
    /// </summary>
    public static Vector42 Lerp(Vector42 a, Vector42 b, double fraction)
    {
        return a * (1 - fraction) + b * fraction;
    }
    public static Vector42 Parse(string s)
    {
        // Any failure inside the try becomes the ArgumentException below, whether from null input,
        // a bad number or too few fields.
        try
        {
            var vector = default(Vector42);
            // With fewer than four parts, the indexing below throws and the call ends in the
            // ArgumentException. Parts after the fourth are ignored, so "1,2,3,4,5" reads as
            // (1,2,3,4).
            var coords = s.Split(sep);
            // The default number style of double.Parse accepts leading and trailing whitespace, so
            // "1, 2, 3, 4" also parses.
            vector.X = double.Parse(coords[0], NumberFormatInfo.InvariantInfo);
            vector.Y = double.Parse(coords[1], NumberFormatInfo.InvariantInfo);
            vector.Z = double.Parse(coords[2], NumberFormatInfo.InvariantInfo);
            vector.W = double.Parse(coords[3], NumberFormatInfo.InvariantInfo);
            return vector;
        }
        catch
        {
        }
        // Reached only when the try block threw. The message quotes the input that failed.
        throw new ArgumentException("invalid Vector: \"" + s + "\"");
    }
}
