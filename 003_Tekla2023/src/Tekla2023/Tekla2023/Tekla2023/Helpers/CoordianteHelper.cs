/*
 * Provides a mutable 2D value type with double coordinates for vector arithmetic, lengths,
 * distances, angles, rotation, normalization, interpolation, ordering, equality and parsing.
 * Rotate, RotateAround, Normalize, Round and the Snapshot and Swapped setters change the struct in
 * place, while the static helpers and RotatedAround return new values; because it is a struct,
 * calling a mutating method on a copy leaves the original unchanged. Swizzle properties rearrange
 * X and Y into new Point2D or Vector3D values and are kept out of data-contract serialization.
 * ToString, FormatWith and Parse all format or read numbers through NumberFormats.DIAGNOSTIC.
 */
using System;
using System.Runtime.Serialization;

public struct Point2D : IComparable<Point2D>
{
    public double X;
    public double Y;

    public Point2D(double x, double y)
    {
        X = x;
        Y = y;
    }
    public Point2D(Point2D clone)
    {
        X = clone.X;
        Y = clone.Y;
    }
    /// <summary>
    /// Orders by X first and uses Y only to break ties, so (1, 5) sorts before (2, 0), and (2, 0)
    /// sorts before (2, 3).
    /// </summary>
    public int CompareTo(Point2D other)
    {
        if (X > other.X)
            return 1;
        if (X == other.X && Y > other.Y)
            return 1;
        if (X == other.X && Y == other.Y)
            return 0;
        return -1;
    }
    public static Point2D Zero()
    {
        return new Point2D(0, 0);
    }

    /// <summary>
    /// Narrowing to float keeps about seven significant digits, and magnitudes beyond the float
    /// range become infinity.
    /// </summary>
    public FloatPoint ToFloatPoint()
    {
        var x = (float)X;
        var y = (float)Y;
        var r = new FloatPoint(x, y);
        return r;
    }
    public Point2D Abs()
    {
        return new Point2D(Math.Abs(X), Math.Abs(Y));
    }
    /// <summary>
    /// Rotates a quarter turn counterclockwise, so (1, 0) becomes (0, 1).
    /// </summary>
    public static Point2D Perpendicular(Point2D m)
    {
        return new Point2D(-m.Y, m.X);
    }
    public override string ToString()
    {
        return X.ToString(NumberFormats.DIAGNOSTIC) + ", " + Y.ToString(NumberFormats.DIAGNOSTIC);
    }
    public string FormatWith(string format)
    {
        return X.ToString(format, NumberFormats.DIAGNOSTIC) + ", " + Y.ToString(format, NumberFormats.DIAGNOSTIC);
    }
    [IgnoreDataMember]
    [Computed]
    public Point2D Snapshot
    {
        get
        {
            return this;
        }
        // Replaces both coordinates of this struct at once.
        set
        {
            var xy = value;
            this = xy;
        }
    }
    [IgnoreDataMember]
    [Computed]
    public Point2D Swapped
    {
        get
        {
            return new Point2D(Y, X);
        }
        set
        {
            X = value.Y;
            Y = value.X;
        }
    }
    [IgnoreDataMember]
    [Computed]
    public Point2D XX
    {
        get
        {
            return new Point2D(X, X);
        }
    }
    [IgnoreDataMember]
    [Computed]
    public Point2D YY
    {
        get
        {
            return new Point2D(Y, Y);
        }
    }
    /// <summary>
    /// Each swizzle property builds a Vector3D from the components in the order its letters spell.
    /// </summary>
    [IgnoreDataMember]
    [Computed]
    public Vector3D XXY
    {
        get
        {
            return new Vector3D(X, X, Y);
        }
    }
    [IgnoreDataMember]
    [Computed]
    public Vector3D XYX
    {
        get
        {
            return new Vector3D(X, Y, X);
        }
    }
    [IgnoreDataMember]
    [Computed]
    public Vector3D YXX
    {
        get
        {
            return new Vector3D(Y, X, X);
        }
    }
    [IgnoreDataMember]
    [Computed]
    public Vector3D YYX
    {
        get
        {
            return new Vector3D(Y, Y, X);
        }
    }
    [IgnoreDataMember]
    [Computed]
    public Vector3D YXY
    {
        get
        {
            return new Vector3D(Y, X, Y);
        }
    }
    [IgnoreDataMember]
    [Computed]
    public Vector3D XYY
    {
        get
        {
            return new Vector3D(X, Y, Y);
        }
    }
    [IgnoreDataMember]
    [Computed]
    public Vector3D XXX
    {
        get
        {
            return new Vector3D(X, X, X);
        }
    }
    [IgnoreDataMember]
    [Computed]
    public Vector3D YYY
    {
        get
        {
            return new Vector3D(Y, Y, Y);
        }
    }

    public static Point2D operator +(Point2D l, Point2D r)
    {
        return new Point2D(l.X + r.X, l.Y + r.Y);
    }

    public static Point2D operator -(Point2D l, Point2D r)
    {
        return new Point2D(l.X - r.X, l.Y - r.Y);
    }
    public static Point2D operator -(Point2D l)
    {
        return new Point2D(-l.X, -l.Y);
    }
    public static Point2D operator *(Point2D l, double r)
    {
        return new Point2D(l.X * r, l.Y * r);
    }
    /// <summary>
    /// Multiplication and division between two points work component by component; dividing by a
    /// zero component gives infinity or NaN rather than throwing.
    /// </summary>
    public static Point2D operator *(Point2D l, Point2D r)
    {
        return new Point2D(l.X * r.X, l.Y * r.Y);
    }
    public static Point2D operator /(Point2D l, double r)
    {
        return new Point2D(l.X / r, l.Y / r);
    }

    public static Point2D operator /(Point2D l, Point2D r)
    {
        return new Point2D(l.X / r.X, l.Y / r.Y);
    }

    /// <summary>
    /// Null or any boxed value that is not a Point2D returns false; otherwise the comparison is the
    /// exact component test of the == operator.
    /// </summary>
    public override bool Equals(object m)
    {
        if (!(m is Point2D))
            return false;
        return this == (Point2D)m;
    }
    public static bool operator ==(Point2D l, Point2D r)
    {
        return (l.X == r.X && l.Y == r.Y);
    }
    public static bool operator !=(Point2D l, Point2D r)
    {
        return (l.X != r.X || l.Y != r.Y);
    }
    public override int GetHashCode()
    {
        var int32 = new int[2]
        {
            X.GetHashCode(),
            Y.GetHashCode()
        };
        return HashUtil.ComputeHash(int32);
    }
    /// <summary>
    /// Returns false as soon as either coordinate is NaN or positive or negative infinity.
    /// </summary>
    public bool IsFinite()
    {
        var xi = new bool();
        xi = (Double.IsNaN(X) || Double.IsInfinity(X)) || (Double.IsNaN(Y) || Double.IsInfinity(Y));
        if (xi)
            return false;
        return true;
    }
    public double SquaredLength()
    {
        return X * X + Y * Y;
    }
    public double Length()
    {
        return Math.Sqrt(X * X + Y * Y);
    }
    public double SquaredDistanceTo(Point2D v2)
    {
        return (v2 - this).SquaredLength();
    }
    public double DistanceTo(Point2D v2)
    {
        return (v2 - this).Length();
    }
    /// <summary>
    /// Atan2 gives a value in (-π, π]; adding 2π and taking the remainder maps it into [0, 2π), so
    /// (0, -1) yields 3π/2 and (1, 0) yields 0.
    /// </summary>
    public double Angle()
    {
        return (Math.Atan2(Y, X) + Math.PI * 2) % (Math.PI * 2);
    }
    public double Dot(Point2D other)
    {
        return X * other.X + Y * other.Y;
    }
    /// <summary>
    /// Short-circuits, so f is not called on Y when X already decides the answer.
    /// </summary>
    public bool AnyCoordinate(Func<double, bool> f)
    {
        if (f(X))
            return true;
        if (f(Y))
            return true;
        return false;
    }
    public bool AllCoordinates(Func<double, bool> f)
    {
        if (!f(X))
            return false;
        if (!f(Y))
            return false;
        return true;
    }
    /// <summary>
    /// z component of the cross product (3D)
    /// </summary>
    public static double Cross(Point2D v1, Point2D v2)
    {
        return v1.X * v2.Y - v1.Y * v2.X;
    }
    public static double Dot(Point2D v1, Point2D v2)
    {
        return v1.Dot(v2);
    }
    public void Rotate(double angle)
    {

        // The old X is saved because the new Y must be computed from it after X is overwritten; a
        // positive angle in radians turns counterclockwise, so (1, 0) rotated by π/2 becomes about
        // (0, 1).
        double x2 = X;
        X = Math.Cos(angle) * x2 - Math.Sin(angle) * Y;
        Y = Math.Sin(angle) * x2 + Math.Cos(angle) * Y;
    }
    public void RotateAround(double angle, Point2D center)
    {

        // The point is shifted so that center becomes the origin, rotated, and then shifted back.
        double x2 = X;
        X = Math.Cos(angle) * (x2 - center.X) - Math.Sin(angle) * (Y - center.Y) + center.X;
        Y = Math.Sin(angle) * (x2 - center.X) + Math.Cos(angle) * (Y - center.Y) + center.Y;
    }
    public Point2D RotatedAround(double angle, Point2D center)
    {
        double y = 0;


        double x2 = X;
        var xVal = Math.Cos(angle) * (x2 - center.X) - Math.Sin(angle) * (Y - center.Y) + center.X;
        y = Math.Sin(angle) * (x2 - center.X) + Math.Cos(angle) * (Y - center.Y) + center.Y;

        return new Point2D(xVal, y);
    }
    /// <summary>
    /// Math.Round uses round-half-to-even by default, so 0.125 rounded to 2 places gives 0.12; r
    /// must lie between 0 and 15 or Math.Round throws.
    /// </summary>
    public void Round(int r)
    {
        this.X = Math.Round(X, r);
        this.Y = Math.Round(Y, r);
    }
    public static Point2D Normalized(Point2D other)
    {
        var length = other.Length();
        double factor;
        // A zero-length input returns (0, 0) instead of dividing by zero; for (3, 4) the length is
        // 5, giving (0.6, 0.8).
        if (length == 0.0)
            factor = 0.0;
        else
            factor = 1.0 / length;

        return new Point2D(other.X * factor, other.Y * factor);
    }
    public static double Distance(Point2D A, Point2D B)
    {
        var r = B - A;
        return Math.Sqrt(r.X * r.X + r.Y * r.Y);
    }
    public static Point2D Lerp(Point2D from, Point2D to, double amount)
    {
        // Clamping amount to [0, 1] keeps the result on the segment, so an amount of 1.5 returns
        // to; with from (0, 0), to (10, 20) and amount 0.25 the result is (2.5, 5).
        amount = Math.Min(Math.Max(amount, 0), 1);
        return (from * (1 - amount)) + (to * amount);
    }
    public void Normalize()
    {
        var length = this.Length();
        double factor;
        if (length == 0.0)
            factor = 0.0;
        else
            factor = 1.0 / length;

        this.X *= factor;
        this.Y *= factor;
    }
    /// <summary>
    /// Gives the signed turn at n from direction m→n to direction n→o; for m (0, 0), n (1, 0), o
    /// (1, 1) the dot product is 0 and the cross product is 1, so the result is +π/2, a left turn.
    /// </summary>
    public static double AngleBetween(Point2D m, Point2D n, Point2D o)
    {
        Point2D first = Normalized(n - m);
        Point2D second = Normalized(o - n);

        // Clamping the dot product to [-1, 1] stops rounding error from pushing it outside the
        // domain of Acos, which would return NaN.
        double num2 = Math.Acos(Math.Max(-1.0, Math.Min(1.0, first.Dot(second))));
        if (Cross(first, second) < 0.0)
            return -num2;
        return num2;
    }

    public static Point2D Parse(string s)
    {
        int i;

        double x;
        double y = 0;

        try
        {
            // Text before the first space is read as X and the rest as Y.
            i = s.IndexOf(' ');
            if (i != -1)
            {
                x = double.Parse(s.Substring(0, i), NumberFormats.DIAGNOSTIC);
                y = double.Parse(s.Substring(i + 1, s.Length - (i + 1)), NumberFormats.DIAGNOSTIC);
                return new Point2D(x, y);
            }
        }
        catch { }

        throw new ArgumentException("Input string '" + s + "' is not in correct format");
    }

}
