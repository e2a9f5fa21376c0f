/*
 * Assigns case-insensitive ids to property names, counting down from the smallest CustomPropertyId
 * value so that new ids fall below the defined ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.Dialog.Properties;

internal static class CustomPropertyIdCache
{
    private static readonly Dictionary<string, int> idsByName = new Dictionary<string, int>();
    private static int nextId = GetLowestKnownId();

    public static int GetIdForName(string name)
    {
        string key = name.ToLowerInvariant();
        int id;
        if (idsByName.TryGetValue(key, out id))
        {
            return id;
        }

        // Example: if the lowest enum value is 0, the first new name gets -1 and the next gets -2.
        nextId = nextId - 1;
        idsByName.Add(key, nextId);
        return nextId;
    }

    private static int GetLowestKnownId()
    {
        return (int)Enum.GetValues(typeof(CustomPropertyId)).Cast<CustomPropertyId>().Min();
    }
}
