/// <summary>
/// A horizontal run of a clipped outline: the first and last point of the run on the output chain of points
/// and the direction of the run, kept on a point (LinkedNode.Extra) while horizontal edges are joined.
/// </summary>
[SchemaVersion(1)]
[Payload(0)]
internal sealed class ExtraData
{
    public LinkedNode First;

    [Payload(2)]
    public LinkedNode Last;

    public bool LeftToRight;

    public ExtraData(LinkedNode first)
    {
        this.First = first;
        this.Last = null;
        this.LeftToRight = true;
    }
}
