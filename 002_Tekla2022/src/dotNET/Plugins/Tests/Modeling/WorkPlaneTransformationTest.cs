/*
 * Provides collection helpers: an eager type filter, and two methods that append only the items
 * whose key or key pair is not already in the target list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal static class CollectionExtensions
{
    /// <summary>
    /// Builds the whole list at once. Null elements are dropped because is fails on null, and a
    /// null source throws.
    /// </summary>
    public static List<TResult> OfType<TResult>(this IEnumerable source)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringPool.GetString(744360331), StringPool.GetString(744360382));
        }
        IEnumerator enumerator = source.GetEnumerator();
        List<TResult> list = new List<TResult>();
        while (enumerator.MoveNext())
        {
            object obj = enumerator.Current;
            if (obj is TResult)
            {
                TResult item = (TResult)((object)obj);
                list.Add(item);
            }
        }
        return list;
    }

    public static void AddDistinctBy<T, TKey>(List<T> target, IEnumerable<T> items, Func<T, TKey> keySelector)
    {
        // Seeding the set with the target's keys skips items that clash with existing elements or
        // earlier items. For example, target keys {1} and item keys [1, 2, 2] add one item, the
        // first one with key 2.
        HashSet<TKey> hashSet = new HashSet<TKey>();
        foreach (T arg in target)
        {
            hashSet.Add(keySelector(arg));
        }
        using (IEnumerator<T> enumerator2 = items.GetEnumerator())
        {
            while (enumerator2.MoveNext())
            {
                T t = enumerator2.Current;
                if (hashSet.Add(keySelector(t)))
                {
                    target.Add(t);
                }
            }
        }
    }

    public static void AddDistinctBy<T, TKey1, TKey2>(List<T> target, IEnumerable<T> items, Func<T, TKey1> firstKeySelector, Func<T, TKey2> secondKeySelector)
    {
        // Same rule using the pair of both keys, so an item is added when either key differs from
        // every pair seen.
        HashSet<ValueTuple<TKey1, TKey2>> hashSet = new HashSet<ValueTuple<TKey1, TKey2>>();
        foreach (T arg in target)
        {
            hashSet.Add(new ValueTuple<TKey1, TKey2>(firstKeySelector(arg), secondKeySelector(arg)));
        }
        foreach (T t in items)
        {
            if (hashSet.Add(new ValueTuple<TKey1, TKey2>(firstKeySelector(t), secondKeySelector(t))))
            {
                target.Add(t);
            }
        }
    }
}
