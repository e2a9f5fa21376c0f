/*
 * Named item with a fixed name and no aliases. It returns itself as both parent and source and
 * reports that it is not read-only.
 */
using System.Collections.Generic;

internal sealed class PlaceholderItem : NamedItem
{
    public sealed override string Name() => "Export Download";

    public sealed override IReadOnlyList<string> Aliases() => new List<string>();

    public sealed override IVersionKey GetParent() => this;

    public sealed override IVersionKey Source() => this;

    public sealed override bool IsReadOnly() => false;
}
