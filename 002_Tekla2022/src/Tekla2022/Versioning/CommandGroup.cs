/*
 * Defines a named item whose only alias is its own name and whose parent is itself. Its source is
 * a composite of itself and a new child node.
 */
using System.Collections.Generic;

internal sealed class CommandGroup : NamedItem
{
    public sealed override string Name()
    {
        return StringPool.GetString(744458808);
    }

    public sealed override IReadOnlyList<string> Aliases()
    {
        var tags = new List<string>();
        tags.Add(Name());
        return tags;
    }

    /// <summary>
    /// Returning this makes the item its own root.
    /// </summary>
    public sealed override IVersionKey GetParent()
    {
        return this;
    }

    public sealed override IVersionKey Source()
    {
        var tokens = new IVersionKey[2];
        tokens[0] = this;
        // A new ChildNode is created on every call, so each call returns a distinct composite.
        tokens[1] = new ChildNode();
        return new CompositeItem(tokens);
    }

    public sealed override bool IsReadOnly()
    {
        return false;
    }
}
