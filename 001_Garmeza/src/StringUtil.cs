/*
 * Date helpers: the earliest and latest of nullable dates, and a UTC timestamp in an
 * invariant-culture format read from resources.
 */
using System;
using System.Linq;

static class StringUtil
{
    /// <summary>
    /// Gives null for a null array or one with no values.
    /// </summary>
    public static DateTime? EarliestDate(DateTime?[] dates) =>
        dates?.Where(d => d.HasValue).Min();

    /// <summary>
    /// Null entries count as DateTime.MinValue, so an all-null array returns MinValue.
    /// </summary>
    public static DateTime LatestDate(DateTime?[] dates) =>
        dates.Max((d) => d ?? default);

    public static string FormatUtcTimestamp(DateTime value) =>
        value.ToUniversalTime().ToString(ResourceStrings.LookupString(-337292465), System.Globalization.DateTimeFormatInfo.InvariantInfo);
}
