/*
 * Generic helpers for picking the highest enum value in a list, listing every value of an enum
 * type, and checking a sequence for null or emptiness.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class EnumHelpers
{
	public static T MaxEnumValue<T>(List<T> list)
	{
		if (!typeof(T).IsEnum)
		{
			throw new ArgumentException(ResourceStrings.LookupString(-337308231));
		}
		if (list == null || list.Count == 0)
		{
			throw new ArgumentException(ResourceStrings.LookupString(-337308268));
		}
		T t = list[0];
		foreach (T t2 in list)
		{
			// The default comparer orders enums by underlying value; strict greater-than keeps the
			// first of equal maxima.
			if (Comparer<T>.Default.Compare(t2, t) > 0)
			{
				t = t2;
			}
		}
		return t;
	}

	public static IEnumerable<T> GetEnumValues<T>() where T : Enum
	{
		return Enum.GetValues(typeof(T)).Cast<T>();
	}

	public static bool IsEmptyOrNullSequence<T>(this IEnumerable<T> source)
	{
		return source == null || !Enumerable.Any<T>(source);
	}
}
