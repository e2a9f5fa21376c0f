/*
 * Converts between LongId and plain long or int values, singly and in lists, arrays and sequences,
 * in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

internal static class IdConversionExtensions
{
    /// <summary>
    /// Uses the explicit cast to long, while the other conversions call GetValue.
    /// </summary>
    public static long? ToNullableLong(this LongId? value) =>
        value == null ? (long?)null : (long)value.Value;

    /// <summary>
    /// List versions return null for a null list; the array and enumerable versions throw from
    /// Select instead.
    /// </summary>
    public static List<long> ToLongList(this List<LongId> list) =>
        list?.ConvertAll(x => x.GetValue());

    public static long[] ToLongArray(this LongId[] array) =>
        array.Select(x => x.GetValue()).ToArray();

    public static long?[] ToNullableLongArray(this LongId?[] array) =>
        array.Select(x => x != null ? (long?)x.Value.GetValue() : (long?)null).ToArray();

    public static IEnumerable<long> ToLongEnumerable(this IEnumerable<LongId> list) =>
        list.Select(x => x.GetValue());

    public static long ToLong(this LongId x) => x.GetValue();


    /// <summary>
    /// Each int widens to long before the cast to LongId.
    /// </summary>
    public static List<LongId> ToIdList(this List<int> list) =>
        list?.ConvertAll(x => (LongId)(long)x);

    public static LongId[] ToIdArray(this int[] array) =>
        array.Select(x => (LongId)(long)x).ToArray();

    public static List<LongId> ToIdList(this List<long> list) =>
        list?.ConvertAll(x => (LongId)x);

    public static LongId[] ToIdArrayFromLong(this long[] array) =>
        array.Select(x => (LongId)x).ToArray();
}
