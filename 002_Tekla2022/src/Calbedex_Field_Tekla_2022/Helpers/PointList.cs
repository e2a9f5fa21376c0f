using System.Collections.Generic;

/// <summary>
/// An outline: the points of a path in order (a polygon when closed).
/// </summary>
internal sealed class PointList : List<Point2>
{
    public PointList()
    {
    }

    public PointList(int capacity)
        : base(capacity)
    {
    }

    public PointList(IEnumerable<Point2> points)
        : base(points)
    {
    }
}
