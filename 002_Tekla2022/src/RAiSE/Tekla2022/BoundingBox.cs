/// <summary>
/// A mutable pair of double coordinates, built from another vector or a Point2 (optionally
/// multiplied by a scale factor) or from a long or double pair. Equality is tolerant: == holds when
/// both coordinate differences pass PolygonGeometry.IsNearZero, != is its exact negation, and
/// Equals defers to ==.
/// </summary>
internal struct Vector2D
{
    public double X;

    public double Y;

    public Vector2D(Vector2D mb)
    {
        this.X = mb.X;
        this.Y = mb.Y;
    }

    public Vector2D(Point2 mb)
    {
        this.X = mb.X;
        this.Y = mb.Y;
    }

    public Vector2D(Vector2D mb, double scaleFactor)
    {
        this.X = mb.X * scaleFactor;
        this.Y = mb.Y * scaleFactor;
    }

    public Vector2D(Point2 mb, double scaleFactor)
    {
        this.X = mb.X * scaleFactor;
        this.Y = mb.Y * scaleFactor;
    }

    public Vector2D(long x, long y)
    {
        this.X = (double)x;
        this.Y = (double)y;
    }

    public Vector2D(double x, double y)
    {
        this.X = x;
        this.Y = y;
    }

    /// <summary>
    /// Uses fixed-point format in the current culture, so X=1.5, Y=2 with decimalPlaces 2 gives
    /// "1.50x2.00" where the culture uses a dot separator.
    /// </summary>
    public string FormatCoordinates(int decimalPlaces)
    {
        return this.X.ToString("F" + decimalPlaces) + "x" + this.Y.ToString("F" + decimalPlaces);
    }

    public static bool operator ==(Vector2D left, Vector2D right)
    {
        return PolygonGeometry.IsNearZero(left.X - right.X) && PolygonGeometry.IsNearZero(left.Y - right.Y);
    }

    public static bool operator !=(Vector2D left, Vector2D right)
    {
        return !PolygonGeometry.IsNearZero(left.X - right.X) || !PolygonGeometry.IsNearZero(left.Y - right.Y);
    }

    public override bool Equals(object obj)
    {
        return obj != null && obj is Vector2D && this == (Vector2D)obj;
    }

    public void Negate()
    {
        this.X = -this.X;
        this.Y = -this.Y;
    }

    /// <summary>
    /// A constant hash stays consistent with the tolerant ==, since values that are equal within
    /// tolerance could otherwise get different hashes.
    /// </summary>
    public override int GetHashCode()
    {
        return 0;
    }
}
