/*
 * Finds the earliest and latest dates in nullable arrays and formats a date as UTC text.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
// ReSharper disable All

internal static class DateTimeUtils
{

    /// <summary>
    /// A null array, or one whose entries are all null, gives null.
    /// </summary>
    public static DateTime? MinDate(DateTime?[] self) => self == null
        ? new DateTime?()
        : ((IEnumerable<DateTime?>)self).Where<DateTime?>((Func<DateTime?, bool>)(x => x.HasValue)).Min<DateTime?>();

    /// <summary>
    /// Null entries count as DateTime.MinValue, and an empty array throws.
    /// </summary>
    public static DateTime MaxDate(DateTime?[] self) => ((IEnumerable<DateTime?>)self).Max<DateTime?, DateTime>((Func<DateTime?, DateTime>)(x => x.GetValueOrDefault()));

    /// <summary>
    /// Unspecified-kind values are treated as local time when converted.
    /// </summary>
    public static string FormatUtc(DateTime date) => date.ToUniversalTime().ToString(StringPool.GetString(744462526), DateTimeFormatInfo.InvariantInfo);
}
