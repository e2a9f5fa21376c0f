/*
 * Gives each distinct long value a sequential id, storing a type field in the top eight bits and
 * stripping it unless the original format is asked for.
 */
using System.Collections.Generic;
using System.Linq;

public sealed class ModelIdRegistry
{
    protected readonly Dictionary<long, int> entries = new();

    protected int nextId = 1;

    public int EntryCount()
    {
        return entries.Count;
    }

    public int CalculateMaxId()
    {
        // Only the low 24 bits are compared; an empty registry gives 0.
        return entries.Values.Select(x => x & 0xFFFFFF).DefaultIfEmpty(0).Max();
    }

    public bool TryGetIndex(long value, out int key, bool originalFormat)
    {
        if (!entries.TryGetValue(value, out key))
        {
            return false;
        }

        if (!originalFormat)
        {
            // Remove object type field.
            key = key & 0xFFFFFF;
        }

        return true;
    }

    public int GetOrAssignId(long value, bool originalFormat)
    {
        if (!entries.ContainsKey(value))
        {
            var fieldType = 0;

            // The type field is zero here, and repeated values keep their first id, e.g. the third
            // new value gets 3.
            entries[value] = (nextId & 0xFFFFFF) | (fieldType << 24);
            nextId++;
        }

        var result = entries[value];

        if (!originalFormat)
        {
            result &= 0xFFFFFF;
        }

        return result;
    }
}
