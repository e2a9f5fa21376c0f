/// <summary>
/// An immutable pair of doubles whose arithmetic builds a new instance rather than changing this
/// one. Scalar multiplication accepts the factor on either side and throws ArgumentNullException
/// for a null vector. Addition and subtraction throw when the left operand is null but return null
/// when only the right one is null, so callers that chain these operators must handle a null
/// result. ToString formats both components through a string-table pattern, and CheckCoordinates
/// passes y and then x to a GeometryConverter routine.
/// </summary>
public sealed class Vector22
{
    private readonly double x;
    private readonly double y;
    public Vector22(double x, double y)
    {
        this.x = x;
        this.y = y;
    }
    internal double GetX() { return x; }
    internal double GetY() { return y; }
    public override string ToString()
    {
        return string.Format(StringTable.GetString(-260649352), x, y);
    }
    public static Vector22 operator *(double factor, Vector22 vector)
    {
        if (vector == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString(-260649367));
        }
        return vector.Scale(factor);
    }
    public static Vector22 operator *(Vector22 vector, double factor)
    {
        if (vector == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString(-260649452));
        }
        return vector.Scale(factor);
    }
    public static Vector22 operator -(Vector22 left, Vector22 right)
    {
        if (left == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString(-260649469));
        }
        if (right == null)
        {
            return null;
        }
        return left.Subtract(right);
    }
    public static Vector22 operator +(Vector22 left, Vector22 right)
    {
        if (left == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString(-260649458));
        }
        if (right == null)
        {
            return null;
        }
        return left.Add(right);
    }
    private Vector22 Subtract(Vector22 other)
    {
        if (other == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString(-260649419));
        }
        return new Vector22(x - other.GetX(), y - other.GetY());
    }
    private Vector22 Add(Vector22 other)
    {
        if (other == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString(-260649440));
        }
        return new Vector22(x + other.GetX(), y + other.GetY());
    }
    private Vector22 Scale(double factor)
    {
        return new Vector22(x * factor, y * factor);
    }
    public void CheckCoordinates()
    {
        GeometryConverter.ogn(y);
        GeometryConverter.ogn(x);
    }
}
