/// <summary>
/// Holds an axis-aligned integer rectangle as minimum and maximum corners and answers questions
/// about its size, emptiness, center, containment and overlap. The bool constructor gives either an
/// all-zero rectangle (true) or an inverted one (false), with the minimums at long.MaxValue and the
/// maximums at long.MinValue; IsEmpty reports both as empty. Width and height are maximum minus
/// minimum, and their setters move only the maximum edge. ContainsPoint is strict, so a point on an
/// edge counts as outside. ContainsRect and IntersectsWith include edges: X ranges [0,10] and
/// [10,20] touch, so they intersect. GetCenter uses integer division, which truncates toward zero,
/// and GetCorners lists the corners starting from the minimum corner.
/// </summary>
internal struct Rect2
{
    public long MinX;
    public long MinY;
    public long MaxX;
    public long MaxY;

    /// <summary>
    /// Constructs with given values for X and Y.
    /// </summary>
    public Rect2(long minX, long minY, long maxX, long maxY)
    {
        MinX = minX;
        MinY = minY;
        MaxX = maxX;
        MaxY = maxY;
    }

    /// <summary>
    /// Constructs with the boolean value applied to X and Y.
    /// </summary>
    public Rect2(bool val)
    {
        if (val == true)
        {
            MinX = 0;
            MinY = 0;
            MaxX = 0;
            MaxY = 0;
        }
        else
        {
            MinX = long.MaxValue;
            MinY = long.MaxValue;
            MaxX = long.MinValue;
            MaxY = long.MinValue;
        }
    }

    /// <summary>
    /// Constructs by copying another Rect2.
    /// </summary>
    public Rect2(Rect2 boundary)
    {
        MinX = boundary.MinX;
        MinY = boundary.MinY;
        MaxX = boundary.MaxX;
        MaxY = boundary.MaxY;
    }

    public long GetWidth() => MaxX - MinX;

    public void SetWidth(long width)
    {
        MaxX = MinX + width;
    }

    public long GetHeight() => MaxY - MinY;

    public void SetHeight(long height)
    {
        MaxY = MinY + height;
    }

    public bool IsEmpty()
    {
        if (MaxY <= MinY)
        {
            return true;
        }

        return MaxX <= MinX;
    }

    public Point2 GetCenter()
    {
        return new Point2((MinX + MaxX) / 2L, (MinY + MaxY) / 2L);
    }

    public bool ContainsPoint(Point2 point)
    {
        if (point.X <= MinX)
        {
            return false;
        }

        if (point.X >= MaxX)
        {
            return false;
        }

        return point.Y > MinY && point.Y < MaxY;
    }

    public bool ContainsRect(Rect2 other)
    {
        return other.MinX >= MinX &&
               other.MaxX <= MaxX &&
               other.MinY >= MinY &&
               other.MaxY <= MaxY;
    }

    public bool IntersectsWith(Rect2 other)
    {
        return System.Math.Max(MinX, other.MinX) <= System.Math.Min(MaxX, other.MaxX) &&
               System.Math.Max(MinY, other.MinY) <= System.Math.Min(MaxY, other.MaxY);
    }

    public PointList GetCorners()
    {
        var corners = new PointList(4);
        corners.Add(new Point2(MinX, MinY));
        corners.Add(new Point2(MaxX, MinY));
        corners.Add(new Point2(MaxX, MaxY));
        corners.Add(new Point2(MinX, MaxY));
        return corners;
    }
}
