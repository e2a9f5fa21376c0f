/// <summary>An internal class representing a node in a tree-structured list of paths.</summary>
internal sealed class PathNode
{
    /// <summary>Gets and sets the point of this node.</summary>
    public Vector2D Point;

    /// <summary>Gets and sets the parent node.</summary>
    public PathNode Parent;

    /// <summary>Gets and sets the index of the element this node represents.</summary>
    public int Index = -1;
}
