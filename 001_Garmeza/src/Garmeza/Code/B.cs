/// <summary>
/// Graph node that holds a point, a context and optional extra data; a new node's Parent and
/// Sibling refer to the node itself, and Extra starts null.
/// </summary>
[SchemaVersion(1)]
[Payload(0)]
internal sealed class LinkedNode
{
    public LongPoint Source;

    [Payload(2)]
    public LinkedNode Parent;

    public LinkedNode Sibling;

    public GraphNode2 Context;

    [Payload(2)]
    public ExtraData Extra;

    public LinkedNode(LongPoint source, GraphNode2 context)
    {
        this.Source = source;
        this.Context = context;
        this.Parent = this;
        this.Sibling = this;
        this.Extra = null;
    }
}
