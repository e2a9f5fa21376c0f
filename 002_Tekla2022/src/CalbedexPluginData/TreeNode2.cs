/*
 * Tree node carrying a Point2 payload with parent, next-sibling and child links. The constructor
 * sets only Payload, so Children starts null.
 */
using System.Collections.Generic;

[Level(2)]
[ByteValue(0)]
internal sealed class TreeNode2
{
    public TreeNode2 Parent;
    public TreeNode2 NextSibling;
    public Point2 Payload;
    public int Depth;
    public List<TreeNode2> Children;

    public TreeNode2(Point2 payload)
    {
        Payload = payload;
    }
}
