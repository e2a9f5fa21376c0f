using System.Collections.Generic;

internal sealed class CommandGroup : NamedEntity
{
    public sealed override string GetVersion()
    {
        return StringPool.GetString(744458808);
    }

    public sealed override IReadOnlyList<string> GetTags()
    {
        var tags = new List<string>();
        tags.Add(GetVersion());
        return tags;
    }

    public sealed override IVersionToken Next()
    {
        return this;
    }

    public sealed override IVersionToken CreateWithValue()
    {
        var tokens = new IVersionToken[2];
        tokens[0] = this;
        tokens[1] = new LeafNode();
        return new CompositeItem(tokens);
    }

    public sealed override bool IsNewer()
    {
        return false;
    }
}
