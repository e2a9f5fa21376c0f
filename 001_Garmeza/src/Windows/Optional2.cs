/*
 * Wraps a value that may be absent, where the stored flag marks absence rather than presence, so a
 * true flag means empty. Values enter through Of, Empty or the implicit conversions, and callers
 * read them with GetValue after checking HasValue or IsEmpty.
 */
using System;

internal readonly struct Optional2<T0>
{
    private readonly bool flag;
    private readonly T0 value;

    internal Optional2(T0 value, bool flag)
    {
        this.value = value;
        this.flag = flag;
    }

    public T0 GetValue()
    {
        if (flag)
        {
            // Reading an empty instance throws, with the message looked up from a resource table.
            throw new InvalidOperationException(ResourceStrings.LookupString(-337367127));
        }
        return this.value;
    }

    public bool HasValue()
    {
        return !this.flag;
    }

    public bool IsEmpty()
    {
        return this.flag;
    }

    public static Optional2<T0> Empty()
    {
        return new Optional2<T0>(default(T0), true);
    }

    public static Optional2<T0> Of(T0 value)
    {
        return new Optional2<T0>(value, false);
    }

    /// <summary>
    /// A true condition gives an empty instance, while false gives a present default(T0), such as 0
    /// for int.
    /// </summary>
    public static implicit operator Optional2<T0>(bool condition)
    {
        if (condition)
        {
            return Optional2<T0>.Empty();
        }

        var unwrappedValue = default(T0);
        return Optional2<T0>.Of(unwrappedValue);
    }

    public static implicit operator Optional2<T0>(T0 value)
    {
        return Optional2<T0>.Of(value);
    }

    /// <summary>
    /// This yields the empty flag, so an empty instance tests as true and a present one as false.
    /// </summary>
    public static implicit operator bool(Optional2<T0> optional)
    {
        return optional.flag;
    }
}
