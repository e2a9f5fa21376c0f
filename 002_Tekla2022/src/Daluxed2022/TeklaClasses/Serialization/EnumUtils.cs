using System;
using System.Collections.Generic;
using System.Linq;

internal static class EnumUtils
{
    /// <summary>
    ///     Receives a list with elements, and returns the maximum element
    /// </summary>
    public static T MaxEnumValue<T>(List<T> list)
    {
        if (!typeof(T).IsEnum)
            throw new ArgumentException("'OurEnum' is not an Enum.");

        if (list == null || list.Count == 0)
            throw new ArgumentException("List is null or empty. Add at least one element.");

        var biggestT = list[0];
        foreach (var element in list)
        {
            if (Comparer<T>.Default.Compare(element, biggestT) > 0)
                biggestT = element;
        }
        return biggestT;
    }

    /// <summary>
    ///     Casts an enum type T and returns enumerable.
    /// </summary>
    public static IEnumerable<T> GetEnumValues<T>() where T : Enum
    {
        return Enum.GetValues(typeof(T)).Cast<T>();
    }

    public static bool IsEmptyOrNull<T>(this IEnumerable<T> source)
    {
        if (source == null)
            return true;
        return !source.Any();
    }
}
