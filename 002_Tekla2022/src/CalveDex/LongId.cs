/*
 * Wraps a 64-bit integer as a distinct id value, with implicit conversion both ways,
 * invariant-culture text, and equality, hashing and ordering that all defer to the wrapped number.
 * ParseNullable maps blank text or the literal "NEW" to no id and otherwise calls Parse. Parse
 * throws ArgumentException on text that Int64 cannot read. TryParse returns false instead and
 * leaves the default, zero-valued id.
 */
using System;
using System.Globalization;

public struct LongId : IEquatable<LongId>, IComparable<LongId>, IComparable
{
    private long number;

    #region Constructors
    public LongId(long value)
    {
        this.number = value;
    }

    public static implicit operator LongId(long value)
    {
        return new LongId(value);
    }

    public static implicit operator long(LongId value)
    {
        return value.number;
    }
    #endregion

    #region to-string
    public override string ToString()
    {
        return this.number.ToString(CultureInfo.InvariantCulture);
    }

    public long GetValue()
    {
        return this.number;
    }

    public override bool Equals(object obj)
    {
        if (obj is LongId)
        {
            LongId id = (LongId)obj;
            return this.Equals(id);
        }
        else
        {
            return false;
        }
    }

    public override int GetHashCode()
    {
        return this.number.GetHashCode();
    }
    #endregion

    #region parsers
    public static bool TryParse(string text, out LongId id)
    {
        id = default(LongId);

        if (!Int64.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long value))
        {
            return false;
        }

        id = new LongId(value);
        return true;
    }

    public static LongId Parse(string text)
    {
        if (Int64.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long value))
        {
            return new LongId(value);
        }
        else
        {
            throw new ArgumentException(nameof(LongId) + ", text is not a valid id [" + text + "]");
        }
    }

    public static LongId? ParseNullable(string text)
    {
        // "NEW" is caught here before Parse, so it yields null rather than an exception; other
        // non-numeric text such as "abc" still throws from Parse.
        if (string.IsNullOrWhiteSpace(text) || text == "NEW")
            return null;

        return Parse(text);
    }
    #endregion

    #region implementation
    public bool Equals(LongId other)
    {
        return this.number == other.number;
    }

    public int CompareTo(LongId other)
    {
        // Both sides convert to long, so ordering is numeric: 9 sorts before 10, unlike string
        // order.
        return ((long)this).CompareTo((long)other);
    }

    public int CompareTo(object comp)
    {
        // Null sorts before every LongId; a non-null object of any other type throws.
        if (comp is null)
        {
            return 1;
        }

        if (comp is LongId other)
        {
            return ((long)this).CompareTo((long)other);
        }

        throw new ArgumentException("Object is not a LongId " + comp);
    }
    #endregion
}
