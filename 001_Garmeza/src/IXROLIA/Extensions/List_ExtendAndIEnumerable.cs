/*
 * Extension methods that wrap a single value in a sequence, array, list or set, and that filter,
 * join, chunk, page or de-duplicate sequences. Most are lazy LINQ pipelines or iterators, so their
 * work runs only when the result is enumerated. The queryable helpers page a query with repeated
 * Skip/Take calls instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class SequenceExtensions {
        /// <summary>
        /// Lazy iterator: the item is produced only when the sequence is enumerated. AsArray and
        /// AsList build their collection at once.
        /// </summary>
        public static IEnumerable<T> AsSingle<T>(this T item)
        {
            yield return item;
        }
        public static T[] AsArray<T>(this T item)
        {
            return new[] { item };
        }
        public static List<T> AsList<T>(this T item)
        {
            return new List<T> { item };
        }
        
        public static IEnumerable<TOuter> InnerJoin<TOuter, TInner, TKey>(
    this IEnumerable<TOuter> outer,
    IEnumerable<TInner> inner,
    Func<TOuter, TKey> outerKeySelector,
    Func<TInner, TKey> innerKeySelector)
        {
            // Both sides are checked, so passing an IQueryable as either the outer or inner
            // argument throws before any query runs.
            if (outer is IQueryable || inner is IQueryable)
            {
                throw new ArgumentException("This method does not supported IQeryables, please use 'OuterJoinQ' method");
            }
            // GroupJoin pairs each outer item with its matching inner items. Keeping groups with
            // any match returns each matching outer item once, however many inner items match it.
            return outer.GroupJoin(inner, outerKeySelector, innerKeySelector, (let, ris) => new { let, ris })
                .Where(let => let.ris.Any())
                .Select(let => let.let);
        }

        public static IEnumerable<TOuter> LeftJoin<TOuter, TInner, TKey>(
    this IEnumerable<TOuter> outer,
    IEnumerable<TInner> inner,
    Func<TOuter, TKey> outerKeySelector,
    Func<TInner, TKey> innerKeySelector)
        {
            if (outer is IQueryable || inner is IQueryable)
            {
                throw new ArgumentException("This method does not supported IQeryables, please use 'OuterJoinQ' method");
            }
            // Keeps only outer items whose group is empty. For outer keys 1,2,3 and inner keys 2,
            // it returns the items with keys 1 and 3.
            return outer
                .GroupJoin(inner, outerKeySelector, innerKeySelector, (let, ris) => new { let, ris }) //Left join
                .Where(let => !let.ris.Any())
                .Select(let => let.let);
        }

        public static IEnumerable<IReadOnlyList<T>> Chunk<T>(this IEnumerable<T> source, int size)
        {
            using (var enumerator = source.GetEnumerator())
            {
                while (true)
                {
                    // A new list is made for every chunk, so a chunk the caller already holds is
                    // not changed by later ones. For five items and size 2, it yields [a,b],
                    // [c,d], [e].
                    List<T> temp = null;
                    while (enumerator.MoveNext())
                    {
                        var value = enumerator.Current;
                        temp = temp ?? new List<T>(size);
                        temp.Add(value);
                        if (temp.Count == size) break;
                    }
                    // A null temp means the enumerator had no items left, which ends the outer
                    // loop without yielding an empty chunk.
                    if (temp == null || temp.Count <= 0) break;
                    yield return temp;
                }
            }
        }
        public static IEnumerable<IQueryable<T>> ChunkQueryable<T>(this IQueryable<T> source, int size)
        {
            int regionNo = 0;
            IQueryable<T> sourceRegion = null;

            // Compares the expression's static type exactly, so only a query whose expression type
            // is IOrderedQueryable<T> passes.
            if (source.Expression.Type != typeof(IOrderedQueryable<T>))
                throw new ArgumentException("Must be sorted");

            do
            {
                sourceRegion = source.Skip(regionNo * size).Take(size);
                yield return sourceRegion;
                regionNo++;
            }
            while (sourceRegion.Count() >= size);
        }
       
        public static IEnumerable<T> ExceptBy<T, TInner>(this IEnumerable<T> list, HashSet<TInner> hashset,Func<T,TInner> innerKeySelector)
        {
            // The set is read lazily, so items added to it before enumeration also exclude
            // matching elements.
            return list.Where(m => !hashset.Contains(innerKeySelector(m)));
        }

        public static IEnumerable<T> Except<T>(this IEnumerable<T> list, HashSet<T> hashset)
        {
            return list.Where(m => !hashset.Contains(m));
        }

        private static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source, Random rng)
        {
            var elements = source.ToList();
            // Each step yields a random element from positions i to the end. It then moves
            // elements[i] into that slot, so the elements not yet yielded stay after i. Copying to
            // a list leaves the source unchanged.
            for (var i = 0; i < elements.Count; i++)
            {
                var swapIndex = rng.Next(i, elements.Count);
                yield return elements[swapIndex];
                elements[swapIndex] = elements[i];
            }
        }

        /// <summary>
        /// Wraps a single item in a new HashSet
        /// </summary>
        /// <typeparam name="T">Type of the item</typeparam>
        /// <param name="item">the item to wrap</param>
        /// <returns>a new hashset</returns>
        public static HashSet<T> AsSet<T>(this T item)
        {
            var hashset = new HashSet<T>();
            hashset.Add(item);

            return hashset;
        }
        /// <summary>
        /// A List.ToHashSet() extension method which converts a list to a HashSet using Default IEqualityComparer to avoid duplicates
        /// </summary>
        /// <typeparam name="T">Type of item in the list</typeparam>
        /// <param name="items">the list to convert from</param>
        /// <returns>a new hashset</returns>
        public static HashSet<T> ToSet<T>(this IEnumerable<T> items)
        {
            // Duplicate items, as judged by the default equality comparer, collapse into one
            // entry.
            return new HashSet<T>(items.ToList());
        }

        /// <summary>
        /// Extension method to convert a Queryable to a List by loading it in slices of the given size
        /// </summary>
        public static List<T> ToListPaged<T>(this IQueryable<T> tasks, int partitionSize)
        {
            var currPos = 0;
            var resultsList = new List<T>();

            List<T> temp;

            do
            {
                temp = tasks.Skip(currPos).Take(partitionSize).ToList();
                currPos += partitionSize;
                resultsList.AddRange(temp);
            } while (temp.Any() && temp.Count >= partitionSize);

            return resultsList;
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(
    this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                // HashSet.Add returns false for a key it already holds, so only the first element
                // for each key is yielded, in source order.
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
   
    }
