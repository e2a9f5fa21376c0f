/*
 * Gives each new handle a sequential id starting at 1, stored with flag bits above bit 24. Callers
 * read an id with or without those flag bits.
 */
using System.Collections.Generic;
using System.Linq;

public sealed class HandleRegistry
{
    protected readonly Dictionary<long, int> entries = new Dictionary<long, int>();

    protected int nextId = 1;

    public HandleRegistry()
    {
    }

    public int GetCount()
    {
        return this.entries.Count;
    }

    public int GetMaxValue()
    {
        // The flag bits are masked off before comparing, and an empty registry yields 0.
        return this.entries.Values.Select(value => value & 16777215).DefaultIfEmpty(0).Max();
    }

    public bool TryGetId(long handle, out int id, bool withFlags)
    {
        // When the handle is missing, id is left at 0 and false is returned.
        if (!this.entries.TryGetValue(handle, out id))
        {
            return false;
        }
        if (!withFlags)
        {
            id &= 16777215;
        }
        return true;
    }

    public int GetOrAddId(long handle, bool withFlags)
    {
        // A handle that is already known keeps its id and uses up no new number. For example, ids
        // 1 and 2 are given out, then a repeat returns 1.
        if (!this.entries.ContainsKey(handle))
        {
            int flags = 0;
            int id = this.nextId;
            this.nextId = id + 1;
            this.entries[handle] = id & 16777215 | flags << 24;
        }

        if (withFlags)
        {
            return this.entries[handle];
        }

        return this.entries[handle] & 16777215;
    }
}
