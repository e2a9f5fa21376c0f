using System.Collections.Generic;

internal sealed class NoOpProvider : NamedItem
{
    public sealed override string Name()
    {
        return ResourceStrings.LookupString(-337295663);
    }

    public sealed override IReadOnlyList<string> Aliases()
    {
        var list = new List<string>();
        list.Add(this.Name());
        return list;
    }

    public sealed override IVersionKey GetParent()
    {
        return this;
    }

    public sealed override IVersionKey Source()
    {
        IVersionKey[] keys = new IVersionKey[]
        {
            this, new ChildNode()
        };

        return new CompositeChoice(keys);
    }

    public sealed override bool IsReadOnly()
    {
        return false;
    }
}
