/*
 * Represents a read-only named item with no aliases that is its own parent and its own source.
 */
using System.Collections.Generic;

internal sealed class EmptyLimit : NamedItem
{
    public sealed override string Name()
    {
        return ResourceStrings.LookupString(-337291080);
    }

    public sealed override IReadOnlyList<string> Aliases()
    {
        // A new empty list is returned on each call.
        return new List<string>();
    }

    public sealed override IVersionKey GetParent()
    {
        return this;
    }

    public sealed override IVersionKey Source()
    {
        return this;
    }

    public sealed override bool IsReadOnly()
    {
        return true;
    }
}
