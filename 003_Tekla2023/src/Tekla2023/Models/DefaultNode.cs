/*
 * Fixed leaf component with one constant display name and no children, which returns itself as its
 * node.
 */
using System.Collections.Generic;

internal sealed class DefaultNode : ComponentBase
{
    public sealed override string GetDisplayName()
    {
        return StringTable.Get(-260613176);
    }

    public sealed override IReadOnlyList<string> GetNames()
    {
        List<string> names = new List<string>();
        names.Add(GetDisplayName());
        return names;
    }

    public sealed override IVersion AsNode()
    {
        return this;
    }

    public sealed override IVersion BuildGroup()
    {
        // The group is a CompositeComponent holding this node first and a new LeafNode second.
        IVersion[] parts = new IVersion[2];
        parts[0] = this;
        parts[1] = new LeafNode();
        return new CompositeComponent(parts);
    }

    public sealed override bool HasChildren()
    {
        return false;
    }
}
