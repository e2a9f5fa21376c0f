/*
 * Sorts entries by Entry.Order.Key in descending order, because it compares y's key against x's
 * instead of the usual x against y.
 */
using System.Collections.Generic;

internal struct OrderKeyComparer : IComparer<OrderedEntry>
{
    public int Compare (OrderedEntry x , OrderedEntry y)
    {
        long key = y.Entry.Order.Key;
        return key.CompareTo(x.Entry.Order.Key );
    }
}
