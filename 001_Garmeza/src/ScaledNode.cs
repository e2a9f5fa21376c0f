/*
 * A tree node that carries a scale factor and an anchor list. Visit adds a child whose anchor is
 * the given items divided by the scale, and ComputeTotal sums anchor lengths over the subtree.
 */
using System;
using System.Runtime.CompilerServices;

internal partial class ScaledNode : TreeNode2
{
    private double _scaleFactor;
    private RecordList _anchor;

    public ScaledNode(TreeNode2 parent = null)
        : base(parent)
    {
    }

    internal double GetScaleFactor()
    {
        return _scaleFactor;
    }

    internal void SetScaleFactor(double scaleFactor)
    {
        _scaleFactor = scaleFactor;
    }

    public RecordList GetAnchor()
    {
        return _anchor;
    }

    private void SetAnchor(RecordList anchor)
    {
        _anchor = anchor;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal override TreeNode2 Visit(ItemList items)
    {
        // The child copies this node's scale factor, and its anchor multiplies the items by the
        // reciprocal. A factor of 2 gives 0.5, while a factor still at its default 0 gives
        // positive infinity rather than an exception.
        TreeNode2 cloneElement = new ScaledNode(this);
        ((ScaledNode)cloneElement).SetScaleFactor(GetScaleFactor());
        ((ScaledNode)cloneElement).SetAnchor(Maths.Multiply(items, 1d / GetScaleFactor()));
        children.Add(cloneElement);
        return cloneElement;
    }

    [IndexerName("tcp")]
    public ScaledNode this[int index]
    {
        get
        {
            // Out-of-range indexes throw InvalidOperationException, and the cast assumes every
            // child is a ScaledNode.
            if (index >= 0 && index < children.Count)
            {
                return (ScaledNode)children[index];
            }

            throw new InvalidOperationException();
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public double ComputeTotal()
    {
        // A node without an anchor contributes 0, but its children are still summed.
        double sum = GetAnchor() == null ? 0d : Maths.GetLength(GetAnchor());
        foreach (ScaledNode child in children)
        {
            sum += child.ComputeTotal();
        }

        return sum;
    }
}
