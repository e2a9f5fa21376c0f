using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Extension helpers for single items, sequences and queries; the join, chunking and paging methods
/// run lazily, or run one query per page.
/// </summary>
internal static class EnumerableExtensions
{
    public static IEnumerable<T> ToEnumerable<T>(this T item)
    {
        yield return item;
    }

    public static T[] WrapInArray<T>(this T item)
    {
        return new T[1] { item };
    }

    public static List<T> WrapInList<T>(this T item)
    {
        List<T> list = new List<T>();
        list.Add(item);
        return list;
    }

    /// <summary>
    /// GroupJoin pairs each outer item with its matching inner items, and the result keeps an outer
    /// item only if it has at least one match. Each kept item appears once, in outer order. For
    /// example, outer keys 1,2,3 and inner keys 2,2,4 yield only the item with key 2, once.
    /// </summary>
    public static IEnumerable<TOuter> SemiJoin<TOuter, TInner, TKey>(this IEnumerable<TOuter> outer, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector)
    {
        // Queryable sources are rejected before any query is built.
        if (outer is IQueryable || inner is IQueryable)
        {
            throw new ArgumentException(StringTable.GetString(-260595171));
        }
        return outer
            .GroupJoin(inner, outerKeySelector, innerKeySelector, (TOuter item, IEnumerable<TInner> matches) => new KeyedGroup<TOuter, IEnumerable<TInner>>(item, matches))
            .Where((KeyedGroup<TOuter, IEnumerable<TInner>> group) => group.GetValue().Any())
            .Select((KeyedGroup<TOuter, IEnumerable<TInner>> group) => group.GetKey());
    }

    /// <summary>
    /// Keeps outer items that have no inner match. With the keys from SemiJoin's example, this
    /// yields the items with keys 1 and 3.
    /// </summary>
    public static IEnumerable<TOuter> AntiJoin<TOuter, TInner, TKey>(this IEnumerable<TOuter> outer, IEnumerable<TInner> inner, Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector)
    {
        if (outer is IQueryable || inner is IQueryable)
        {
            throw new ArgumentException(StringTable.GetString(-260595171));
        }
        return outer
            .GroupJoin(inner, outerKeySelector, innerKeySelector, (TOuter item, IEnumerable<TInner> matches) => new KeyedGroup<TOuter, IEnumerable<TInner>>(item, matches))
            .Where((KeyedGroup<TOuter, IEnumerable<TInner>> group) => !group.GetValue().Any())
            .Select((KeyedGroup<TOuter, IEnumerable<TInner>> group) => group.GetKey());
    }

    /// <summary>
    /// Five items with size 2 give chunks [a,b], [c,d], [e]; a partial last chunk is yielded rather
    /// than dropped.
    /// </summary>
    public static IEnumerable<IReadOnlyList<TSource>> Chunk<TSource>(this IEnumerable<TSource> source, int size)
    {
        List<TSource> chunk = null;
        foreach (TSource item in source)
        {
            if (chunk == null)
            {
                chunk = new List<TSource>(size);
            }
            chunk.Add(item);
            if (chunk.Count == size)
            {
                yield return chunk;
                // Each chunk starts a fresh list, so lists already handed out are never changed
                // afterwards.
                chunk = null;
            }
        }
        if (chunk != null && chunk.Count > 0)
        {
            yield return chunk;
        }
    }

    public static IEnumerable<IQueryable<TSource>> ChunkQueryable<TSource>(this IQueryable<TSource> source, int size)
    {
        // The expression type must be exactly IOrderedQueryable, so Skip/Take pages follow a fixed
        // order.
        if (!(source.Expression.Type == typeof(IOrderedQueryable<TSource>)))
        {
            throw new ArgumentException(StringTable.GetString(-260595103));
        }
        int page = 0;
        while (true)
        {
            IQueryable<TSource> chunk = source.Skip(page * size).Take(size);
            // Count() runs a separate query on the chunk when the caller asks for the next one. If
            // the total is a multiple of size, a final empty chunk is yielded: 4 rows with size 2
            // give 2, 2, 0.
            yield return chunk;
            if (chunk.Count() < size)
            {
                break;
            }
            page++;
        }
    }

    public static IEnumerable<TOuter> ExceptByKeys<TOuter, TInner>(this IEnumerable<TOuter> source, HashSet<TInner> keys, Func<TOuter, TInner> keySelector)
    {
        return source.Where((TOuter item) => !keys.Contains(keySelector(item)));
    }

    public static IEnumerable<T> Except<T>(this IEnumerable<T> source, HashSet<T> exclusions)
    {
        return source.Where((T item) => !exclusions.Contains(item));
    }

    /// <summary>
    /// Lazy Fisher–Yates: each step picks a random index j from i up to the end and yields that
    /// item. It then moves items[i] into slot j, so the items not yet picked stay in positions
    /// after i.
    /// </summary>
    private static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source, Random generator)
    {
        List<T> items = source.ToList();
        for (int i = 0; i < items.Count; i++)
        {
            int j = generator.Next(i, items.Count);
            yield return items[j];
            items[j] = items[i];
        }
    }

    public static HashSet<T> WrapInSet<T>(this T item)
    {
        HashSet<T> set = new HashSet<T>();
        set.Add(item);
        return set;
    }

    /// <summary>
    /// Uses the default equality comparer for T.
    /// </summary>
    public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
    {
        return new HashSet<T>(source.ToList());
    }

    public static List<T> ToListInPages<T>(this IQueryable<T> source, int pageSize)
    {
        int skip = 0;
        List<T> result = new List<T>();
        List<T> page;
        // Fetches pages until one comes back short or empty. Five rows with pageSize 2 need three
        // queries (2, 2, 1); four rows need a third, empty query.
        do
        {
            page = source.Skip(skip).Take(pageSize).ToList();
            skip += pageSize;
            result.AddRange(page);
            if (!page.Any())
            {
                break;
            }
        }
        while (page.Count >= pageSize);
        return result;
    }

    public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
    {
        HashSet<TKey> seen = new HashSet<TKey>();
        foreach (TSource item in source)
        {
            // Add returns false for a key already seen, so only the first item for each key is
            // yielded.
            if (seen.Add(keySelector(item)))
            {
                yield return item;
            }
        }
    }
}
