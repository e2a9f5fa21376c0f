/*
 * Wraps a long as an identifier value type. Implicit conversions go both ways, and equality,
 * hashing and ordering all use the underlying long. Text is parsed and formatted with the
 * invariant culture. Parse throws on bad input, TryParse reports failure, and ParseNullable turns
 * blank input or one marker string into null.
 */
using System;
using System.Globalization;

public struct LongId : IEquatable<LongId>, IComparable<LongId>, IComparable
{
    /// <summary>
    /// An unassigned or default LongId holds 0.
    /// </summary>
    private long value;

    public LongId(long value)
    {
        this.value = value;
    }

    public static implicit operator LongId(long value)
    {
        return new LongId(value);
    }

    public static implicit operator long(LongId value)
    {
        return value.value;
    }

    public override string ToString()
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public long GetValue()
    {
        return value;
    }

    public override bool Equals(object obj)
    {
        if (obj is LongId other)
        {
            return Equals(other);
        }
        return false;
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }

    public static bool TryParse(string s, out LongId result)
    {
        // Integer style allows surrounding whitespace and a leading sign, but no thousands
        // separators. For example, " -42 " parses to -42 on any machine locale.
        bool num = long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result2);
        // On failure the result is the default, which holds 0, so callers must check the returned
        // flag.
        result = (num ? new LongId(result2) : default(LongId));
        return num;
    }

    public static LongId Parse(string s)
    {
        if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result))
        {
            return new LongId(result);
        }
        throw new ArgumentException(typeof(LongId).Name + StringTable.GetString(-260636076) + s + StringTable.GetString(-260669847));
    }

    public static LongId? ParseNullable(string s)
    {
        // Null, empty, whitespace-only or the marker string give null. Any other text that is not
        // an integer still throws through Parse.
        if (string.IsNullOrWhiteSpace(s) || s == StringTable.GetString(-260655291))
        {
            return null;
        }
        return Parse(s);
    }

    public bool Equals(LongId other)
    {
        return (long)this == (long)other;
    }

    public int CompareTo(LongId other)
    {
        return ((long)this).CompareTo((long)other);
    }

    public int CompareTo(object obj)
    {
        // Null sorts before every LongId, as the non-generic IComparable contract expects. A boxed
        // long is not a LongId, so it reaches the throw below.
        if (obj == null)
        {
            return 1;
        }
        if (obj is LongId other)
        {
            return ((long)this).CompareTo((long)other);
        }
        throw new ArgumentException(StringTable.GetString(-260636062) + obj);
    }
}
