/*
 * Holds one list of ServerEntry and one of ElevationEntry behind get/set methods; setters store
 * the caller's list reference, so both sides share one list.
 */
using System.Collections.Generic;

public sealed class ItemLists
{
    private List<ServerEntry> _primaryItems;
    private List<ElevationEntry> _secondaryItems;
    
    /// <summary>
    /// Returns null until SetPrimaryItems has been called.
    /// </summary>
    public List<ServerEntry> GetPrimaryItems()
    {
        return _primaryItems;
    }
    
    public void SetPrimaryItems(List<ServerEntry> value)
    {
        _primaryItems = value;
    }
    
    public List<ElevationEntry> GetSecondaryItems()
    {
        return _secondaryItems;
    }
    
    public void SetSecondaryItems(List<ElevationEntry> value)
    {
        _secondaryItems = value;
    }
}
