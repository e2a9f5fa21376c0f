/*
 * Combines at least two distinct IVersionKey values into one NamedItem. Its name joins the part
 * names with a pooled separator and its aliases are all parts' aliases concatenated. ChildNode
 * membership drives the rest: GetParent removes ChildNode parts, Source adds one, and IsReadOnly
 * reports whether any part is a ChildNode.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed partial class CompositeItem : NamedItem
{
    public readonly IReadOnlyList<IVersionKey> Items;
    public CompositeItem(params IVersionKey[] mixed)
    {
        // Duplicates are removed before the count check, so (a, a) collapses to one item and
        // throws.
        Items = mixed.Distinct().ToList();
        if (Items.Count < 2)
        {
            throw new TooFewItemsException(Items.Count);
        }
    }
    public sealed override string Name() => string.Join(StringPool.GetString(744460500), from item in Items select item.Name());
    public sealed override IReadOnlyList<string> Aliases() => Items.SelectMany((IVersionKey item) => item.Aliases()).ToList();
    public sealed override IVersionKey GetParent()
    {
        IVersionKey[] remaining = (from item in Items where !(item is ChildNode) select item).ToArray();
        // With no ChildNode parts, the item is its own parent.
        if (remaining.Length == Items.Count)
        {
            return this;
        }
        switch (remaining.Length)
        {
            case 0:
                {
                    // Throws when every part is a ChildNode, since nothing would remain.
                    throw new System.InvalidOperationException(StringPool.GetString(744460490));
                }
            case 1:
                {
                    return remaining[0];
                }
            default:
                {
                    // Two or more remaining parts form a new composite, e.g. (a, b, child) gives
                    // (a, b).
                    return new CompositeItem(remaining);
                }
        }
    }
    public sealed override IVersionKey Source()
    {
        if (Items.Any((IVersionKey item) => item is ChildNode))
        {
            return this;
        }
        // Without a ChildNode, a new one is appended, e.g. (a, b) gives (a, b, child).
        return new CompositeItem(Items.Concat(new[] { new ChildNode() }).ToArray());
    }
    public sealed override bool IsReadOnly() => Items.Any((IVersionKey item) => item is ChildNode);
}
