/*
 * Conditional query helpers: each uses a bool to decide whether a filter or transformation is
 * applied, so callers can chain optional steps without branching. The IQueryable overloads take
 * expression trees, while the IEnumerable overloads take delegates. The IEnumerable ApplyIf and
 * ApplyIfElse reject any sequence that is really an IQueryable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

internal static class QueryExtensions2
{
    public static IQueryable<U> ApplyIfElse<T, U>(this IQueryable<T> source, bool condition, Func<IQueryable<T>, IQueryable<U>> whenTrue, Func<IQueryable<T>, IQueryable<U>> whenFalse)
    {
        if (condition)
            return whenTrue(source);

        return whenFalse(source);
    }

    public static IQueryable<T> ApplyIf<T>(this IQueryable<T> source, bool condition, Func<IQueryable<T>, IQueryable<T>> apply)
    {
        if (condition)
            return apply(source);

        return source;
    }

    public static IQueryable<T> WhereIf<T>(this IQueryable<T> source, bool condition, Expression<Func<T, bool>> predicate)
    {
        if (condition)
            return Queryable.Where(source, predicate);

        return source;
    }

    /// <summary>
    /// Unlike WhereIf, this always filters: the bool only chooses which predicate is used.
    /// </summary>
    public static IQueryable<T> WhereIfElse<T>(this IQueryable<T> source, bool condition, Expression<Func<T, bool>> whenTrue, Expression<Func<T, bool>> whenFalse)
    {
        Expression<Func<T, bool>> predicate = condition ? whenTrue : whenFalse;
        return Queryable.Where(source, predicate);
    }

    /// <summary>
    /// The Func predicate runs through LINQ to Objects, so this overload evaluates in memory.
    /// </summary>
    public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
    {
        if (condition)
            return Enumerable.Where(source, predicate);

        return source;
    }

    public static IEnumerable<T> ApplyIf<T>(this IEnumerable<T> source, bool condition, Func<IEnumerable<T>, IEnumerable<T>> apply)
    {
        // An IQueryable reaching this delegate-based overload throws rather than being transformed
        // as a plain sequence.
        if (source is IQueryable)
            throw new Exception(StringPool.GetString(744452998));

        if (condition)
            return apply(source);

        return source;
    }

    public static IEnumerable<U> ApplyIfElse<T, U>(this IEnumerable<T> source, bool condition, Func<IEnumerable<T>, IEnumerable<U>> whenTrue, Func<IEnumerable<T>, IEnumerable<U>> whenFalse)
    {
        if (source is IQueryable)
            throw new Exception(StringPool.GetString(744452998));

        if (condition)
            return whenTrue(source);

        return whenFalse(source);
    }
}
