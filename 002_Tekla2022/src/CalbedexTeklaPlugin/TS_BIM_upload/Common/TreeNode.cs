/*
 * Builds a tree whose nodes can each hold a point list. The tree's total is the sum of
 * MathHelper.GetLength over every payload below a node, found by recursion.
 */
using System;

internal partial class TreeNode : NodeBase
{
    private PointList _payload;

    public PointList GetPayload()
    {
        return _payload;
    }

    private void SetPayload(PointList payload)
    {
        _payload = payload;
    }

    internal override NodeBase CreateNode(PointList payload)
    {
        // The new node is built with this node passed in and is appended to Children, so it is
        // reachable by index straight away.
        NodeBase node = new TreeNode(this);
        (node as TreeNode).SetPayload(payload);
        Children.Add(node);
        return node;
    }

    public TreeNode this[int index]
    {
        get { return GetChild(index); }
    }

    public TreeNode GetChild(int index)
    {
        // Any index outside 0..Count-1, negatives included, throws InvalidOperationException
        // rather than an index exception.
        if (index < 0 || index >= Children.Count)
        {
            throw new InvalidOperationException();
        }

        return (TreeNode)Children[index];
    }

    public double ComputeTotal()
    {
        // A node without a payload adds 0 but still adds its children's totals.
        double total = GetPayload() == null ? 0d : MathHelper.GetLength(GetPayload());
        foreach (TreeNode child in Children)
        {
            total += child.ComputeTotal();
        }

        return total;
    }
}
