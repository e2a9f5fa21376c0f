using System.Collections.Generic;
using System.Linq;

internal sealed partial class CompositeItem : NamedEntity
{
    public readonly IReadOnlyList<IVersionToken> Items;
    public CompositeItem(params IVersionToken[] mixed)
    {
        Items = mixed.Distinct().ToList();
        if (Items.Count < 2)
        {
            throw new cg(Items.Count);
        }
    }
    public sealed override string GetVersion() => string.Join(StringPool.GetString(744460500), from item in Items select item.GetVersion());
    public sealed override IReadOnlyList<string> GetTags() => Items.SelectMany((IVersionToken item) => item.GetTags()).ToList();
    public sealed override IVersionToken Next()
    {
        IVersionToken[] remaining = (from item in Items where !(item is LeafNode) select item).ToArray();
        if (remaining.Length == Items.Count)
        {
            return this;
        }
        switch (remaining.Length)
        {
            case 0:
                {
                    throw new System.InvalidOperationException(StringPool.GetString(744460490));
                }
            case 1:
                {
                    return remaining[0];
                }
            default:
                {
                    return new CompositeItem(remaining);
                }
        }
    }
    public sealed override IVersionToken CreateWithValue()
    {
        if (Items.Any((IVersionToken item) => item is LeafNode))
        {
            return this;
        }
        return new CompositeItem(Items.Concat(new[] { new LeafNode() }).ToArray());
    }
    public sealed override bool IsNewer() => Items.Any((IVersionToken item) => item is LeafNode);
}
