using System;
using System.Collections;
using System.Collections.Generic;

internal static class CollectionExtensions
{
    public static List<TResult> OfTypeToList<TResult>(this IEnumerable source)
    {
        if (source == null)
        {
            throw new ArgumentNullException(ResourceStrings.LookupString(-337329495), ResourceStrings.LookupString(-337329508));
        }

        IEnumerator enumerator = source.GetEnumerator();
        List<TResult> result = new List<TResult>();
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (current is TResult)
            {
                result.Add((TResult)current);
            }
        }
        return result;
    }

    public static void AddDistinctBy<T, TKey>(List<T> target, IEnumerable<T> items, Func<T, TKey> keySelector)
    {
        HashSet<TKey> keys = new HashSet<TKey>();
        foreach (T existing in target)
        {
            keys.Add(keySelector(existing));
        }
        foreach (T item in items)
        {
            if (keys.Add(keySelector(item)))
            {
                target.Add(item);
            }
        }
    }

    public static void AddDistinctBy<T, TKey1, TKey2>(List<T> target, IEnumerable<T> items, Func<T, TKey1> firstKeySelector, Func<T, TKey2> secondKeySelector)
    {
        HashSet<(TKey1, TKey2)> keys = new HashSet<(TKey1, TKey2)>();
        foreach (T existing in target)
        {
            keys.Add((firstKeySelector(existing), secondKeySelector(existing)));
        }
        foreach (T item in items)
        {
            if (keys.Add((firstKeySelector(item), secondKeySelector(item))))
            {
                target.Add(item);
            }
        }
    }
}
