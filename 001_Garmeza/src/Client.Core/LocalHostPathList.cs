/*
 * A writable named item with no aliases that returns itself as its parent. Its source is a
 * composite choice of itself followed by a new ChildNode.
 */
using System.Collections.Generic;

internal sealed class DefaultNode : NamedItem
{
    public sealed override bool IsReadOnly()
    {
        return false;
    }

    public sealed override IReadOnlyList<string> Aliases()
    {
        return new List<string>();
    }

    public sealed override IVersionKey GetParent()
    {
        return this;
    }

    public sealed override IVersionKey Source()
    {
        return new CompositeChoice(new IVersionKey[]
        {
            this,
            new ChildNode()
        });
    }

    public sealed override string Name()
    {
        return ResourceStrings.LookupString(-337291120);
    }
}
