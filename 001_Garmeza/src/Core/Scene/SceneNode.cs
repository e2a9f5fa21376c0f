/// <summary>
/// Scene tree node with parent, first and last child and sibling links, plus bounds points, key,
/// weight, depth, index, child count, style, content, metadata, visibility and owner.
/// </summary>
[SchemaVersion(2)]
[Payload(0)]
internal sealed class SceneNode {
    public LongPoint Origin;
    public LongPoint Extent;
    public long Key;
    public double Weight;
    public int Depth;
    public int Index;
    public int ChildCount;
    public GraphNode2 Style;
    public SceneNode Parent;
    public SceneNode FirstChild;
    public SceneNode NextSibling;
    public SceneNode PreviousSibling;
    public SceneNode LastChild;
    public TreeNode Content;
    public NodeMetadata Metadata;
    internal bool IsVisible;
    internal SceneOwner Owner;
}
