/*
 * Abstract tree node holding a child list and a parent link, with Visit defined by subclasses.
 * Depth is found by walking parent links up to the root, one step per ancestor. Enumeration runs
 * over a copy of the children taken when the enumerator is created, so later changes to the list
 * do not affect a loop already running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class TreeNode2 : IEnumerable
{
    internal abstract TreeNode2 Visit(ItemList list);

    /// <summary>
    /// The constructor only stores the parent and does not add this node to the parent's children
    /// list.
    /// </summary>
    public TreeNode2(TreeNode2 parent = null)
    {
        children = new List<TreeNode2>();
        this.parent = parent;
    }

    internal List<TreeNode2> children;

    internal TreeNode2 parent;

    public IEnumerator GetEnumerator()
    {
        return new ChildEnumerator(children);
    }

    public bool HasOddLevel()
    {
        // True at depths 2, 4, 6 and so on, and false for the root and for any odd depth.
        return IsNestedEvenLevel();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private int ComputeDepth()
    {
        int depth = 0;
        TreeNode2 node = parent;
        while (node != null)
        {
            depth++;
            node = node.parent;
        }
        return depth;
    }

    public int GetDepth()
    {
        return ComputeDepth();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private bool IsNestedEvenLevel()
    {
        int depth = ComputeDepth();
        // Zero is excluded explicitly, because 0 & 1 is 0 and the root would otherwise count as
        // even.
        return depth != 0 && ((depth & 1) == 0);
    }

    public int GetChildCount()
    {
        return children.Count;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ClearChildren()
    {
        children.Clear();
    }

    private sealed class ChildEnumerator : IEnumerator
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ChildEnumerator(List<TreeNode2> source)
        {
            items = new List<TreeNode2>(source);
        }

        private readonly List<TreeNode2> items;

        private int position = -1;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool MoveNext()
        {
            position++;
            return position < items.Count;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Reset()
        {
            position = -1;
        }

        public object Current
        {
            get
            {
                // Reading Current throws before the first MoveNext and after MoveNext has returned
                // false.
                if (position < 0 || position >= items.Count)
                    throw new InvalidOperationException();
                return items[position];
            }
        }
    }
}
