/*
 * Holds a list of IFC file entries; the setter stores the given list by reference and the getter
 * returns it.
 */
using System.Collections.Generic;


public class ItemContainer
{
    private List<IfcFileEntry> items;
    public List<IfcFileEntry> Items
    {
        get
        {
            List<IfcFileEntry> result = items;
            return result;
        }
        set
        {
            items = value;
        }
    }
}
