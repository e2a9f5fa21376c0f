using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

/// <summary>A structure to represent a point in a two dimensional cartesian co-ordinate system.</summary>
public struct Vector2D : IComparable<Vector2D>
{
    /// <summary>Gets and sets the X co-ordinate.</summary>
    public double X;

    /// <summary>Gets and sets the Y co-ordinate.</summary>
    public double Y;

    /// <summary>Initializes a new instance of the <see cref="Vector2D"/> struct with the specified X and Y co-ordinates.</summary>
    /// <param name="x">The X co-ordinate.</param>
    /// <param name="y">The Y co-ordinate.</param>
    public Vector2D(double x, double y)
    {
        this.X = x;
        this.Y = y;
    }

    /// <summary>Initializes a new instance of the <see cref="Vector2D"/> struct with the co-ordinates of the specified <see cref="Vector2D"/>.</summary>
    /// <param name="other">An existing point.</param>
    public Vector2D(Vector2D other)
    {
        this.X = other.X;
        this.Y = other.Y;
    }

    /// <summary>Compares this instance to the specified <see cref="Vector2D"/> to determine if it is smaller, equal or greater than.
    /// The comparison is based first on the X co-ordinates, and only if those are equal are the Y co-ordinates used.</summary>
    /// <param name="other">The point to compare this instance to.</param>
    /// <returns>-1, 0 or 1, based on whether this instance is smaller, equal or greater than the provided parameter.</returns>
    public int CompareTo(Vector2D other)
    {
        if (this.X > other.X) return 1;
        if (this.X == other.X && this.Y > other.Y) return 1;
        if (this.X == other.X && this.Y == other.Y) return 0;
        return -1;
    }

    /// <summary>Returns the <see cref="Vector2D"/> whose values are both zero.</summary>
    /// <returns>A <see cref="Vector2D"/> whose values are both zero.</returns>
    public static Vector2D Zero()
    {
        return new Vector2D(0, 0);
    }

    /// <summary>Returns the <see cref="Vector2D"/>'s values as a <see cref="Float2"/>.</summary>
    public Float2 ToPointF()
    {
        return new Float2((float)X, (float)Y);
    }

    /// <summary>Returns a copy of the <see cref="Vector2D"/> whose X and Y values are the absolute values of this instance's co-ordinates.</summary>
    public Vector2D Abs()
    {
        return new Vector2D(Math.Abs(this.X), Math.Abs(this.Y));
    }

    /// <summary>Returns a <see cref="Vector2D"/> that is the counterclockwise normal to the specified parameter.</summary>
    /// <param name="value">The vector to determine the counterclockwise normal (i.e. perpendicular) to.</param>
    /// <returns>A <see cref="Vector2D"/> that was been constructed to be the counterclockwise normal (i.e. perpendicular) to the specified parameter.</returns>
    public static Vector2D Perpendicular(Vector2D value)
    {
        return new Vector2D(-value.Y, value.X);
    }
    
    /// <summary>Returns a string version of this instance.</summary>
    public override string ToString()
    {
        return this.X.ToString(NumberFormats.Invariant) + ResourceStrings.LookupString(-337367599) + this.Y.ToString(NumberFormats.Invariant);
    }

    /// <summary>Returns a string version of this instance formatted by applying a format to both co-ordinates.</summary>
    /// <param name="format">The format to apply to the co-ordinates.</param>
    public string ToString3(string format)
    {
        return this.X.ToString(format, NumberFormats.Invariant) + ResourceStrings.LookupString(-337367599) + this.Y.ToString(format, NumberFormats.Invariant);
    }

    /// <summary>Gets and sets the value of the <see cref="Vector2D"/> as a <see cref="Vector2D"/>.  It returns a copy and does not provide a reference to the
    /// underlying <see cref="Vector2D"/>.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector2D Self
    {
        get { return this; }
        set { this = value; }
    }

    /// <summary>Gets and sets the value of the <see cref="Vector2D"/> as a <see cref="Vector2D"/> with the X and Y components swapped.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector2D Swapped
    {
        get
        {
            Vector2D result = new Vector2D(this.Y, this.X);
            return result;
        }
        set
        {
            this.Y = value.X;
            this.X = value.Y;
        }
    }

    /// <summary>Gets a <see cref="Vector2D"/> whose components are both the X component.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector2D XX
    {
        get
        {
            Vector2D result = new Vector2D(this.X, this.X);
            return result;
        }
    }

    /// <summary>Gets a <see cref="Vector2D"/> whose components are both the Y component.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector2D YY
    {
        get
        {
            Vector2D result = new Vector2D(this.Y, this.Y);
            return result;
        }
    }

    /// <summary>Gets a <see cref="Vector3D"/> built from the components X, X, Y.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector3D XXY
    {
        get
        {
            Vector3D result = new Vector3D(this.X, this.X, this.Y);
            return result;
        }
    }

    /// <summary>Gets a <see cref="Vector3D"/> built from the components X, Y, X.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector3D XYX
    {
        get
        {
            Vector3D result = new Vector3D(this.X, this.Y, this.X);
            return result;
        }
    }

    /// <summary>Gets a <see cref="Vector3D"/> built from the components Y, X, X.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector3D YXX
    {
        get
        {
            Vector3D result = new Vector3D(this.Y, this.X, this.X);
            return result;
        }
    }

    /// <summary>Gets a <see cref="Vector3D"/> built from the components Y, Y, X.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector3D YYX
    {
        get
        {
            Vector3D result = new Vector3D(Y, Y, X);
            return result;
        }
    }

    /// <summary>Gets a <see cref="Vector3D"/> built from the components Y, X, Y.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector3D YXY
    {
        get
        {
            Vector3D result = new Vector3D(Y, X, Y);
            return result;
        }
    }

    /// <summary>Gets a <see cref="Vector3D"/> built from the components X, Y, Y.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector3D XYY
    {
        get
        {
            Vector3D result = new Vector3D(X, Y, Y);
            return result;
        }
    }

    /// <summary>Gets a <see cref="Vector3D"/> built from the components X, X, X.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector3D XXX
    {
        get
        {
            Vector3D result = new Vector3D(X, X, X);
            return result;
        }
    }

    /// <summary>Gets a <see cref="Vector3D"/> built from the components Y, Y, Y.</summary>
    [IgnoreDataMember]
    [Swizzle]
    public Vector3D YYY
    {
        get
        {
            Vector3D result = new Vector3D(Y, Y, Y);
            return result;
        }
    }

    /// <summary>Returns the Vector sum of two specified <see cref="Vector2D"/>s.</summary>
    /// <param name="left">The left-hand <see cref="Vector2D"/> to add.</param>
    /// <param name="right">The right-hand <see cref="Vector2D"/> to add.</param>
    public static Vector2D operator +(Vector2D left, Vector2D right)
    {
        return new Vector2D(left.X + right.X, left.Y + right.Y);
    }

    /// <summary>Subtracts two specified <see cref="Vector2D"/>s.</summary>
    /// <param name="left">The left-hand <see cref="Vector2D"/> to subtract.</param>
    /// <param name="right">The right-hand <see cref="Vector2D"/> to subtract.</param>
    public static Vector2D operator -(Vector2D left, Vector2D right)
    {
        return new Vector2D(left.X - right.X, left.Y - right.Y);
    }

    /// <summary>Returns a <see cref="Vector2D"/> whose X and Y co-ordinates are the negative of the specified <see cref="Vector2D"/>.</summary>
    /// <param name="value">Value.</param>
    public static Vector2D operator -(Vector2D value)
    {
        return new Vector2D(-value.X, -value.Y);
    }

    /// <summary>Allows for multiplication between a Vector2D and a scalar.</summary>
    /// <param name="lhv">The <see cref="double"/> to multiply by.</param>
    /// <param name="value">The <see cref="Vector2D"/> to multiply.</param>
    public static Vector2D operator *(Vector2D value, double lhv)
    {
        return new Vector2D(value.X * lhv, value.Y * lhv);
    }

    /// <summary>Multiplies two Vector2D component by component.</summary>
    /// <param name="lhv">The <see cref="Vector2D"/> to multiply by.</param>
    /// <param name="value">The <see cref="Vector2D"/> to multiply.</param>
    public static Vector2D operator *(Vector2D value, Vector2D lhv)
    {
        return new Vector2D(value.X * lhv.X, value.Y * lhv.Y);
    }

    /// <summary>Divides a Vector2D by a scalar.</summary>
    /// <param name="lhv">The <see cref="double"/> to divide by.</param>
    /// <param name="value">The <see cref="Vector2D"/> to divide.</param>
    public static Vector2D operator /(Vector2D value, double lhv)
    {
        return new Vector2D(value.X / lhv, value.Y / lhv);
    }

    /// <summary>Divides a Vector2D by another Vector2D component by component.</summary>
    /// <param name="lhv">The <see cref="Vector2D"/> to divide by.</param>
    /// <param name="value">The <see cref="Vector2D"/> to divide.</param>
    public static Vector2D operator /(Vector2D value, Vector2D lhv)
    {
        return new Vector2D(value.X / lhv.X, value.Y / lhv.Y);
    }

    /// <summary>Indicates whether this instance and a specified object are equal.</summary>
    /// <param name="obj">Another object to compare to.</param>
    /// <returns>True if the two are equal. False otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (!(obj is Vector2D)) return false;
        return this == (Vector2D)obj;
    }

    /// <summary>Returns a value that indicates whether two Vector2D are equal.</summary>
    /// <param name="left">The left Vector2D.</param>
    /// <param name="right">The right Vector2D.</param>
    /// <returns>true if left and right are equal; otherwise, false.</returns>
    public static bool operator ==(Vector2D left, Vector2D right)
    {
        if (left.X != right.X) return false;
        return left.Y == right.Y;
    }

    /// <summary>Returns a value that indicates whether two Vector2D are not equal.</summary>
    /// <param name="left">The left Vector2D.</param>
    /// <param name="right">The right Vector2D.</param>
    /// <returns>true if left and right are not equal; otherwise, false.</returns>
    public static bool operator !=(Vector2D left, Vector2D right)
    {
        if (left.X != right.X) return true;
        return !(left.Y == right.Y);
    }

    /// <summary>Returns a hash code for this instance.</summary>
    public override int GetHashCode()
    {
        return HashCombiner.Combine(new int[] { this.X.GetHashCode(), this.Y.GetHashCode() });
    }

    /// <summary>Indicates whether both co-ordinates are a number and are finite.</summary>
    /// <returns>False if either number is not finite or is NaN. True if both are finite and an actual number.</returns>
    public bool IsFinite()
    {
        return double.IsNaN(X) == false && double.IsNaN(Y) == false && double.IsInfinity(X) == false &&
               double.IsInfinity(Y) == false;
    }

    /// <summary>Returns the square of the magnitude (Length) of the <see cref="Vector2D"/>.</summary>
    public double LengthSquared()
    {
        return (double)(X * X + Y * Y);
    }

    /// <summary>Returns the magnitude (Length) of the <see cref="Vector2D"/>.</summary>
    public double Length()
    {
        return System.Math.Sqrt((double)(X * X + Y * Y));
    }

    /// <summary>Returns the square of the distance between two <see cref="Vector2D"/>.</summary>
    /// <param name="target">The target point we're measuring the distance to from this instance.</param>
    /// <returns>The square of the distance between two Vector2D</returns>
    public double DistanceSquaredTo(Vector2D target)
    {
        return (target - this).LengthSquared();
    }

    /// <summary>Returns the distance between this instance and the specified <see cref="Vector2D"/>.</summary>
    /// <param name="target">The target point we're measuring the distance to from this instance.</param>
    /// <returns>The distance between this instance and the specified Vector2D.</returns>
    public double DistanceTo(Vector2D target)
    {
        return (target - this).Length();
    }

    /// <summary>Returns the direction in radians.</summary>
    public double Angle()
    {
        return (System.Math.Atan2(this.Y, this.X) + Math.PI * 2) % (Math.PI * 2);
    }

    /// <summary>Returns the dot product between two vectors, assuming both are 2D vectors.</summary>
    /// <param name="other">Other.</param>
    public double Dot(Vector2D other)
    {
        return this.X * other.X + this.Y * other.Y;
    }

    /// <summary>Checks to see if either component meets the condition provided.</summary>
    public bool AnyComponentMatches(Func<double, bool> action)
    {
        if (action(this.X)) return true;
        if (action(this.Y)) return true;
        return false;
    }

    /// <summary>Checks to see if both components meet the condition provided.</summary>
    public bool AllComponentsMatch(Func<double, bool> action)
    {
        if (!action(this.X)) return false;
        if (!action(this.Y)) return false;
        return true;
    }

    /// <summary>Returns the cross between two vectors.</summary>
    public static double Cross(Vector2D left, Vector2D right)
    {
        return left.X * right.Y - left.Y * right.X;
    }

    /// <summary>Returns the dot product of two vectors.</summary>
    /// <param name="lhs">Left hand side.</param>
    /// <param name="rhs">Right hand side.</param>
    public static double Dot(Vector2D lhs, Vector2D rhs)
    {
        return lhs.Dot(rhs);
    }

    /// <summary>Rotates the current vector by a specified angle around the origin.</summary>
    public void Rotate(double angle)
    {
        var oldX = X;
        X = (Math.Cos(angle) * oldX) - (Math.Sin(angle) * Y);
        Y = (Math.Sin(angle) * oldX) + (Math.Cos(angle) * Y);
    }

    /// <summary>Rotates the current vector by a specified angle around the point provided.</summary>
    public void RotateAround(
        double angle,
        Vector2D point)
    {
        var oldX = X;
        X = (Math.Cos(angle) * (oldX - point.X)) - (Math.Sin(angle) * (Y - point.Y)) + point.X;
        Y = (Math.Sin(angle) * (oldX - point.X)) + (Math.Cos(angle) * (Y - point.Y)) + point.Y;
    }

    /// <summary>Returns a copy of the current vector rotated by a specified angle around the point provided.</summary>
    public Vector2D RotatedAround(
        double angle,
        Vector2D point)
    {
        var oldX = X;
        return new Vector2D(
            (Math.Cos(angle) * (oldX - point.X)) - (Math.Sin(angle) * (Y - point.Y)) + point.X,
            (Math.Sin(angle) * (oldX - point.X)) + (Math.Cos(angle) * (Y - point.Y)) + point.Y);
    }

    /// <summary>Rounds the instance to the specified number of decimal places.</summary>
    public void Round(int decimalPlaces)
    {
        X = Math.Round(X, decimalPlaces);
        Y = Math.Round(Y, decimalPlaces);
    }

    /// <summary>Returns a normalized version of the vector (such that its length is equal to one). A vector of length zero yields a zero vector.</summary>
    /// <param name="value">Value.</param>
    public static Vector2D Normalized(Vector2D value)
    {
        var length = value.Length();
        var scale = length == 0 ? default(Double) : 1 / length;
        return new Vector2D(value.X * scale, value.Y * scale);
    }

    /// <summary>Returns the distance between two <see cref="Vector2D"/>.</summary>
    /// <param name="x">The source <see cref="Vector2D"/>.</param>
    /// <param name="y">The destination <see cref="Vector2D"/>.</param>
    /// <returns>The distance between the two points.</returns>
    public static double Distance(Vector2D x, Vector2D y)
    {
        var d = y - x;
        return Math.Sqrt(d.X * d.X + d.Y * d.Y);
    }

    /// <summary>Performs a linear interpolation between two <see cref="Vector2D"/>.</summary>
    /// <param name="value1">Value 1.</param>
    /// <param name="value2">Value 2.</param>
    /// <param name="amount">The relative weighting of value2.</param>
    public static Vector2D Lerp(Vector2D value1, Vector2D value2, double amount)
    {
        amount = Math.Min(Math.Max(amount, 0), 1);
        return value1 * (1 - amount) + value2 * amount;
    }

    /// <summary>Normalizes the current <see cref="Vector2D"/> to a unit of a vector.</summary>
    public void Normalize()
    {
        double length = this.Length();
        double scale = length == 0 ? default(Double) : 1 / length;
        X = X * scale;
        Y = Y * scale;
    }

    /// <summary>Returns the angles between the lines ab,bc  and along the sweep of a,b,c</summary>
    public static double SignedAngleBetween(
        Vector2D a,
        Vector2D b,
        Vector2D c)
    {
        var ab = Normalized(b - a);
        var bc = Normalized(c - b);

        var result = Math.Acos(Math.Min(Math.Max(ab.Dot(bc), -1.0), 1.0));
        if (!(Cross(ab, bc) < 0)) return result;
        return -result;
    }

    /// <summary>Parses a string into a <see cref="Vector2D"/> assuming the two co-ordinates are separated by a space.</summary>
    /// <param name="value">The text to parse into a point.</param>
    public static Vector2D Parse(string value)
    {
        int separatorIndex;
        double x;
        double y;
        Vector2D point;

        try
        {
            separatorIndex = value.IndexOf(' ');
            if (separatorIndex == -1) throw new ArgumentException();

            x = double.Parse(value.Substring(0, separatorIndex), NumberFormats.Invariant);
            y = double.Parse(value.Substring(separatorIndex + 1, value.Length - (separatorIndex + 1)), NumberFormats.Invariant);

            point = new Vector2D(x, y);
        }
        catch
        {
            throw new ArgumentException(string.Concat(ResourceStrings.LookupString(-337305939), value, ResourceStrings.LookupString(-337305963)));
        }

        return point;
    }
}
