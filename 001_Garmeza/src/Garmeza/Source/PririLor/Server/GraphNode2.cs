using System.Collections.Generic;

[SchemaVersion(2)]
[Payload(0)]
internal sealed class GraphNode2
{
    public int index;

    public GraphNode2 parent;

    public SceneNode left;

    public SceneNode right;

    public LinkedNode primary;

    public TreeNode2 secondary;

    [Payload(1)]
    public ItemList options = new ItemList();

    public BoundingBox3 extra;

    public bool isActive;

    public List<int> indexes;
}
