/*
 * Converts LongId values to and from long and int values across nullable values, lists, arrays and
 * sequences. The methods share no state; list versions return null for a null list, while array
 * and sequence versions throw on a null one.
 */
using System.Collections.Generic;
using System.Linq;

internal static class IdConversionExtensions
{
    public static long? ToNullableLong(this LongId? id)
    {
        LongId? value = id;
        // An absent id maps to null rather than to zero.
        if (!value.HasValue)
        {
            return null;
        }
        return new long?((long)value.GetValueOrDefault());
    }

    public static List<long> ToLongList(this List<LongId> ids)
    {
        if (ids == null)
        {
            return null;
        }
        // ConvertAll builds a new list in the same order and leaves the caller's list unchanged.
        return ids.ConvertAll<long>((LongId id) => id.GetValue());
    }

    public static long[] ToLongArray(this LongId[] ids)
    {
        long[] values = new long[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            values[i] = ids[i].GetValue();
        }
        return values;
    }

    public static long?[] ToNullableLongArray(this LongId?[] ids)
    {
        long?[] values = new long?[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            // Null entries stay null at their own index, so the result lines up with the input.
            values[i] = ids[i].HasValue ? new long?(ids[i].GetValueOrDefault().GetValue()) : null;
        }
        return values;
    }

    public static IEnumerable<long> ToLongSequence(this IEnumerable<LongId> ids)
    {
        // Select is lazy: GetValue runs each time the result is enumerated, not here.
        return Enumerable.Select<LongId, long>(ids, (LongId id) => id.GetValue());
    }

    public static long ToLong(this LongId id)
    {
        return id.GetValue();
    }

    public static List<LongId> ToIdList(this List<int> ids)
    {
        if (ids == null)
        {
            return null;
        }
        // Each int is widened to long first, then converted with the LongId cast from long.
        return ids.ConvertAll<LongId>((int id) => (LongId)((long)id));
    }

    public static LongId[] ToIdArray(this int[] ids)
    {
        return Enumerable.ToArray<LongId>(Enumerable.Select<int, LongId>(ids, (int id) => (LongId)((long)id)));
    }

    public static List<LongId> ToIdList(this List<long> ids)
    {
        if (ids == null)
        {
            return null;
        }
        return ids.ConvertAll<LongId>((long id) => (LongId)id);
    }

    public static LongId[] ToIdArrayFromLong(this long[] ids)
    {
        return Enumerable.ToArray<LongId>(Enumerable.Select<long, LongId>(ids, (long id) => (LongId)id));
    }
}
