/*
 * Supplies a fixed, writable entry whose name is a constant message, with no aliases, and which
 * returns itself as both its parent and its source.
 */
using System.Collections.Generic;

internal sealed class DefaultEntry : NamedItem
{
    public sealed override string Name()
    {
        return "NOTCONNECTED ALL BARS MUST BE CONNECTED TO AT LEAST 4 ELEMENTS.";
    }

    public sealed override IReadOnlyList<string> Aliases()
    {
        // A new empty list is built on each call, so callers never share one instance.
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
        return false;
    }
}
