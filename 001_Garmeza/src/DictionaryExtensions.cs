/*
 * Adds a get-or-create lookup to Dictionary. An existing value is returned as is; otherwise the
 * factory builds one from the key and it is stored.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Provides common <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> extensions
/// </summary>
internal static class DictionaryExtensions
{
    public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> newValueFactory)
    {
        if (dictionary == null)
        {
            throw new ArgumentNullException("dictionary");
        }

        if (newValueFactory == null)
        {
            throw new ArgumentNullException("newValueFactory");
        }

        TValue value;
        // The factory runs only on a miss, so its cost and side effects happen once per key.
        if (!dictionary.TryGetValue(key, out value))
        {
            value = newValueFactory(key);
            dictionary.Add(key, value);
        }

        return value;
    }
}
