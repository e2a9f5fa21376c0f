/// <summary> A straight 2D segment between two points (UnitConverter.ToInternalSegment converts both ends). </summary>
public sealed class Segment2
{
    private readonly Point2D start;

    private readonly Point2D end;

    public Segment2(Point2D start, Point2D end)
    {
        this.start = start;
        this.end = end;
    }

    public Point2D GetStart()
    {
        return start;
    }

    public Point2D GetEnd()
    {
        return end;
    }
}
