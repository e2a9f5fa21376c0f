/*
 * Helpers for LINQ sequences and queries: wrapping one item as a sequence, array, list or set,
 * keeping outer items by whether an inner item shares their key, chunking in-memory sequences and
 * ordered queries, and key-based filtering. The helpers built on yield or Where are lazy, so their
 * inputs are read only when the result is enumerated. The paging helpers run one Skip/Take query
 * per page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class QueryExtensions
{
    public static IEnumerable<T> AsSingleEnumerable<T>(this T item)
    {
        yield return item;
    }

    public static T[] ToSingleArray<T>(this T item)
    {
        var array = new T[1];
        array[0] = item;
        return array;
    }

    public static List<T> ToSingleList<T>(this T item)
    {
        var list = new List<T>();
        list.Add(item);
        return list;
    }

    public static IEnumerable<TOuter> LeftOuterJoin<TOuter, TInner, TKey>(this IEnumerable<TOuter> outer, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector)
    {
        if (outer is IQueryable || inner is IQueryable)
        {
            throw new ArgumentException(StringPool.GetString(744453073));
        }

        // Keeps only outer items whose group of key-matched inner items is non-empty, each outer
        // item at most once and in outer order; unmatched outer items are dropped.
        return outer
            .GroupJoin(inner, outerKeySelector, innerKeySelector, (o, inners) => new Pair2<TOuter, IEnumerable<TInner>>(o, inners))
            .Where(pair => pair.GetSecond().Any())
            .Select(pair => pair.GetFirst());
    }

    public static IEnumerable<TOuter> LeftOuterJoinCached<TOuter, TInner, TKey>(this IEnumerable<TOuter> outer, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector)
    {
        if (outer is IQueryable || inner is IQueryable)
        {
            throw new ArgumentException(StringPool.GetString(744453073));
        }

        // Opposite filter to LeftOuterJoin: keeps only outer items with no key-matched inner item.
        return outer
            .GroupJoin(inner, outerKeySelector, innerKeySelector, (o, inners) => new Pair2<TOuter, IEnumerable<TInner>>(o, inners))
            .Where(pair => !pair.GetSecond().Any())
            .Select(pair => pair.GetFirst());
    }

    public static IEnumerable<IReadOnlyList<TSource>> Batch<TSource>(this IEnumerable<TSource> source, int size)
    {
        List<TSource> batch = null;
        foreach (var item in source)
        {
            if (batch == null)
            {
                // Each batch is a fresh list, since the reference is cleared after each yield, so
                // callers may keep earlier batches while enumeration continues.
                batch = new List<TSource>(size);
            }

            batch.Add(item);
            if (batch.Count == size)
            {
                yield return batch;
                batch = null;
            }
        }

        // Emits the trailing partial batch, e.g. 7 items with size 3 give 3, 3, 1; an empty source
        // yields nothing.
        if (batch != null && batch.Count > 0)
        {
            yield return batch;
        }
    }

    public static IEnumerable<IQueryable<TSource>> BatchQueryable<TSource>(this IQueryable<TSource> source, int size)
    {
        // Only a source whose expression type is exactly IOrderedQueryable passes, which keeps
        // Skip paging stable.
        if (source.Expression.Type != typeof(IOrderedQueryable<TSource>))
        {
            throw new ArgumentException(StringPool.GetString(744453037));
        }

        var page = 0;
        while (true)
        {
            var chunk = source.Skip(page * size).Take(size);
            yield return chunk;
            // Count runs a separate query per chunk; when the total is an exact multiple of size,
            // e.g. 10 items with size 5, a third, empty chunk is yielded before stopping.
            if (chunk.Count() < size)
            {
                yield break;
            }

            page++;
        }
    }

    public static IEnumerable<TOuter> ExceptBy<TOuter, TInner>(this IEnumerable<TOuter> source, HashSet<TInner> items, Func<TOuter, TInner> selector)
    {
        // The set is consulted lazily, so changes made to it before enumeration affect the result.
        return source.Where(x => !items.Contains(selector(x)));
    }

    public static IEnumerable<T> Except<T>(this IEnumerable<T> source, HashSet<T> items)
    {
        return source.Where(x => !items.Contains(x));
    }

    public static HashSet<T> ToSingleHashSet<T>(this T item)
    {
        var set = new HashSet<T>();
        set.Add(item);
        return set;
    }

    public static HashSet<T> ToHashSetOf<T>(this IEnumerable<T> source)
    {
        return new HashSet<T>(source.ToList());
    }

    public static List<T> ToListPaged<T>(this IQueryable<T> source, int size)
    {
        var skip = 0;
        var result = new List<T>();
        List<T> page;
        do
        {
            page = source.Skip(skip).Take(size).ToList();
            skip += size;
            result.AddRange(page);
            // An empty page ends the loop when the total is an exact multiple of size, e.g. 6
            // items with size 3 read 3, 3, then an empty page.
            if (!page.Any())
            {
                break;
            }
        }
        while (page.Count >= size);

        return result;
    }

    public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
    {
        var seen = new HashSet<TKey>();
        foreach (var item in source)
        {
            // Add returns false for a key already seen, so only the first item per key is yielded,
            // in source order.
            if (seen.Add(keySelector(item)))
            {
                yield return item;
            }
        }
    }
}
