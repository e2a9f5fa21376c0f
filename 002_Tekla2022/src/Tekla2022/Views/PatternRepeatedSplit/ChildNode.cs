using System.Collections.Generic;

/// <summary>
/// The "null" member of a composed type name: Source (CompositeItem, CompositeChoice) adds it to make a name
/// nullable, GetParent drops it again, and IsReadOnly tells that a name carries it.
/// </summary>
internal sealed class ChildNode : NamedItem
{
    public sealed override string Name()
    {
        return "null";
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
        return this;
    }

    public sealed override bool IsReadOnly()
    {
        return true;
    }
}
