/*
 * Adds GetOrAdd to Dictionary: it looks up a key and, on a miss, builds the value with the factory
 * and stores it.
 */
using System;
using System.Collections.Generic;

internal static class DictionaryExtensions
{
    public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueFactory)
    {
        if (dictionary == null)
            throw new ArgumentNullException(StringPool.GetString(744453020));

        if (valueFactory == null)
            throw new ArgumentNullException(StringPool.GetString(744453011));

        TValue value;
        // The factory runs only on a miss, once per call, and receives the key.
        if (!dictionary.TryGetValue(key, out value))
        {
            value = valueFactory(key);
            dictionary.Add(key, value);
        }

        return value;
    }
}
