/*
 * A list of LongPoint values. ToString joins each item's text with no separator and returns an
 * empty string for an empty list.
 */
using System.Collections.Generic;

[SchemaVersion(1)]
[Payload(0)]
internal sealed class ItemList : List<LongPoint>
{
    public ItemList()
    {
    }

    public ItemList(int capacity)
        : base(capacity)
    {
    }

    public override string ToString()
    {
        string text = string.Empty;
        foreach (LongPoint item in this)
        {
            text = text + item.ToString() + "";
        }
        return text;
    }
}
