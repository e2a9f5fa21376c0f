/// <summary>
/// Pairs a start and an end linked node into one mutable segment.
/// </summary>
[Level(2)]
[ByteValue(0)]
internal class LineSegment
{
    public LinkedNode Start;
    public LinkedNode End;

    public LineSegment(LinkedNode start, LinkedNode end)
    {
        this.Start = start;
        this.End = end;
    }
}
