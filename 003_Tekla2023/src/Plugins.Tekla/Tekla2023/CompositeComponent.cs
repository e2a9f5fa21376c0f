/*
 * Represents a version built from two or more distinct IVersion parts, and derives a joined text,
 * a flattened segment list and placeholder variants from them, where any LeafNode part counts as
 * the placeholder. Simplify and WithPlaceholder never change the instance; they return it as is or
 * build a new composite, which checks the two-part minimum again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A component made up of several distinct versions.
/// </summary>
internal sealed partial class CompositeComponent : ComponentBase
{
    public readonly IReadOnlyList<IVersion> components;

    public CompositeComponent(params IVersion[] items)
    {
        // Duplicates are dropped by the parts' own equality before the count check, so passing A,
        // A, B keeps two parts while A, A keeps one and throws.
        this.components = items.Distinct().ToList();
        if (this.components.Count < 2)
        {
            throw new TooFewComponentsException(this.components.Count);
        }
    }

    public sealed override string Describe()
    {
        return string.Join(StringTable.Get(-260620008), this.components.Select(c => c.GetVersionText()));
    }

    public sealed override IReadOnlyList<string> FlattenNames()
    {
        return this.components.SelectMany(c => c.GetSegments()).ToList();
    }

    public sealed override IVersion Simplify()
    {
        IVersion[] remaining = this.components.Where(c => !(c is LeafNode)).ToArray();
        if (remaining.Length == this.components.Count)
        {
            return this;
        }

        // Example: parts A, B and a LeafNode leave A and B, giving a new composite; A plus a
        // LeafNode leaves only A, which is returned itself.
        switch (remaining.Length)
        {
            case 0:
                throw new InvalidOperationException(StringTable.Get(-260620026));
            case 1:
                return remaining[0];
            default:
                return new CompositeComponent(remaining);
        }
    }

    public sealed override IVersion WithPlaceholder()
    {
        if (this.components.Any(c => c is LeafNode))
        {
            return this;
        }

        return new CompositeComponent(this.components.Concat(new IVersion[] { new LeafNode() }).ToArray());
    }

    public sealed override bool HasPlaceholder()
    {
        return this.components.Any(c => c is LeafNode);
    }
}
