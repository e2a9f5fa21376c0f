internal static class Merger
{
    /// <summary>
    /// Adds the nodes, entries and drafts of <paramref name="source"/> to <paramref name="target"/>, skipping duplicates.
    /// </summary>
    public static BoxDataHolder Merge(BoxDataHolder target, BoxDataHolder source)
    {
        if (target == null) return source;
        if (source == null) return target;

        CollectionExtensions.AddDistinctBy(target.Nodes, source.Nodes, node => node.Owner);
        CollectionExtensions.AddDistinctBy(target.GetEntries(), source.GetEntries(), entry => entry.GetContext());
        CollectionExtensions.AddDistinctBy(target.Drafts, source.Drafts, draft => draft.GetVersion());
        return target;
    }
}
