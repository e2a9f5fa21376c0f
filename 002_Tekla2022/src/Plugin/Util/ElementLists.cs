/*
 * Pairs a primary and a secondary list of LabelSet, and the getters hand back the stored lists
 * themselves.
 */
using System.Collections.Generic;

internal sealed class ElementLists
{
    private readonly List<LabelSet> _primaryItems;
    private readonly List<LabelSet> _secondaryItems;

    public ElementLists(List<LabelSet> primaryItems, List<LabelSet> secondaryItems = null)
    {
        _primaryItems = primaryItems;
        // A null secondary list becomes an empty one, so GetSecondaryItems never returns null.
        _secondaryItems = secondaryItems ?? new List<LabelSet>();
    }

    public List<LabelSet> GetPrimaryItems()
    {
        return _primaryItems;
    }

    public List<LabelSet> GetSecondaryItems()
    {
        return _secondaryItems;
    }
}
