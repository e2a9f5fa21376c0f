/*
 * Conditional query-building helpers. Each takes a bool and either applies the given
 * transformation or filter, passes the source through unchanged, or picks between two
 * alternatives. The IQueryable overloads take expression trees so a provider can translate the
 * chosen filter; the IEnumerable overloads take plain delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class LinqExtensions
{
	public static IQueryable<U> SelectIfElse<T, U>(this IQueryable<T> source, bool condition, Func<IQueryable<T>, IQueryable<U>> predicate, Func<IQueryable<T>, IQueryable<U>> elsePredicate)
	{
		if (condition)
		{
			return predicate(source);
		}
		else
		{
			return elsePredicate(source);
		}
	}

	/// <summary>
	/// Example: q.ApplyIf(sort, x =&gt; x.OrderBy(k)) returns q itself when sort is false.
	/// </summary>
	public static IQueryable<T> ApplyIf<T>(this IQueryable<T> source, bool condition, Func<IQueryable<T>, IQueryable<T>> predicate)
	{
		if (condition)
		{
			return predicate(source);
		}
		else
		{
			return source;
		}
	}

	/// <summary>
	/// The condition is read when the query is built, not when it executes. When false, the same
	/// source instance is returned.
	/// </summary>
	public static IQueryable<T> WhereIf<T>(this IQueryable<T> source, bool condition, System.Linq.Expressions.Expression<Func<T, bool>> predicate)
	{
		if (condition)
		{
			return source.Where(predicate);
		}
		else
		{
			return source;
		}
	}

	/// <summary>
	/// Unlike the other helpers this always adds a Where; only the choice of expression depends on
	/// the condition.
	/// </summary>
	public static IQueryable<T> WhereIfElse<T>(this IQueryable<T> source, bool condition, System.Linq.Expressions.Expression<Func<T, bool>> first, System.Linq.Expressions.Expression<Func<T, bool>> second)
	{
		return source.Where(condition ? first : second);
	}

	public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
	{
		if (condition)
		{
			return source.Where(predicate);
		}
		else
		{
			return source;
		}
	}

	/// <summary>
	/// The IQueryable check runs before the condition, so a queryable source throws a plain
	/// Exception even when condition is false.
	/// </summary>
	public static IEnumerable<T> ApplyIf<T>(this IEnumerable<T> items, bool condition, Func<IEnumerable<T>, IEnumerable<T>> predicate)
	{
		if (items is IQueryable)
		{
			throw new Exception("WhereIf can't work with queryable");
		}

		if (condition)
		{
			return predicate(items);
		}
		else
		{
			return items;
		}
	}

	/// <summary>
	/// Same type check as ApplyIf: any source that is also an IQueryable is rejected before either
	/// delegate runs.
	/// </summary>
	public static IEnumerable<U> SelectIfElse<T, U>(this IEnumerable<T> source, bool condition, Func<IEnumerable<T>, IEnumerable<U>> predicate, Func<IEnumerable<T>, IEnumerable<U>> elsePredicate)
	{
		if (source is IQueryable)
		{
			throw new Exception("WhereIf can't work with queryable");
		}

		if (condition)
		{
			return predicate(source);
		}
		else
		{
			return elsePredicate(source);
		}
	}
}
