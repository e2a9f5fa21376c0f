/*
 * Compares and hashes string-keyed dictionaries by content, so instances with the same pairs are
 * equal whatever their insertion order.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ValueEqualityDictionary<T> : Dictionary<string, T>
{
    public sealed class DictionaryEqualityComparer : IEqualityComparer<ValueEqualityDictionary<T>>
    {
        public bool Equals(ValueEqualityDictionary<T> x, ValueEqualityDictionary<T> y)
        {
            if (x == null)
            {
                return y == null;
            }
            if (y == null)
            {
                return false;
            }
            // Matching counts plus every x key found in y with an equal value proves the key sets
            // are identical.
            if (x.Count != y.Count)
            {
                return false;
            }
            return x.Keys.All((string k) => y.TryGetValue(k, out var value) && x[k].Equals(value));
        }

        public int GetHashCode(ValueEqualityDictionary<T> obj)
        {
            int hash = 17;
            // Sorting keys makes the hash independent of enumeration order.
            foreach (string item in obj.Keys.OrderBy((string k) => k))
            {
                hash = hash * 31 + item.ToLowerInvariant().GetHashCode();
                hash = hash * 31 + obj[item].GetHashCode();
            }
            return hash;
        }
    }
}
