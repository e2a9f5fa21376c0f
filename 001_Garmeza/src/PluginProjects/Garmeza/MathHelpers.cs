/*
 * Combines two or more distinct version keys into one, with a name joined from theirs and aliases
 * pooled from all of them. A ChildNode among the items marks the combination as a child: Source
 * adds one, GetParent strips them, and IsReadOnly reports whether one is present.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed partial class CompositeChoice : NamedItem {
    public readonly IReadOnlyList<IVersionKey> Items;

    public CompositeChoice(params IVersionKey[] keys) {
        // Duplicates are dropped by the keys' own equality before the count check, so two equal
        // keys throw TooFewItemsException.
        Items = (from key in keys
              select key).Distinct<IVersionKey>().ToList<IVersionKey>();

        if (this.Items.Count < 2) {
            throw new TooFewItemsException(this.Items.Count);
        }
    }

    public sealed override string Name() {
        string separator = ResourceStrings.LookupString(-337290335);
        IReadOnlyList<IVersionKey> items = this.Items;

        return string.Join(separator, from item in items
                       select item.Name());
    }

    public sealed override IReadOnlyList<string> Aliases() {
        IReadOnlyList<IVersionKey> items = this.Items;
        return items.SelectMany((IVersionKey item) => item.Aliases()).ToList<string>();
    }

    public sealed override IVersionKey GetParent() {
        IVersionKey[] factors = (from item in this.Items
                    where !(item is ChildNode)
                    select item).ToArray<IVersionKey>();

        if (factors.Length == this.Items.Count) {
            return this;
        }

        // Example: items (a, b, ChildNode) leave (a, b), which becomes a new combination; items
        // (a, ChildNode) leave just a.
        switch (factors.Length) {
            case 0: {
                throw new System.InvalidOperationException(ResourceStrings.LookupString(-337290341));
            }
            case 1: {
                return factors[0];
            }
            default: {
                return new CompositeChoice(factors);
            }
        }
    }

    public sealed override IVersionKey Source() {
        IReadOnlyList<IVersionKey> items = this.Items;
        // Returning this when a ChildNode is present keeps repeated calls from stacking more than
        // one.
        if (items.Any<IVersionKey>((IVersionKey item) => item is ChildNode))
            return this;

        return new CompositeChoice(this.Items.Concat<IVersionKey>(new ChildNode[] { new ChildNode() }).ToArray<IVersionKey>());
    }

    public sealed override bool IsReadOnly() {
        IReadOnlyList<IVersionKey> items = this.Items;
        return items.Any((IVersionKey item) => item is ChildNode);
    }
}
