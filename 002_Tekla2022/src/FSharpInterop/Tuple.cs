/*
 * Immutable generic pair with structural equality: two pairs are equal when both components match
 * under their types' default equality comparers. The hash mixes both components the same way, so
 * equal pairs hash alike.
 */
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class Pair3<T0, T1>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 first;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 second;

    [DebuggerHidden]
    public Pair3(T0 value, T1 result)
    {
        this.first = value;
        this.second = result;
    }

    public T0 value => this.first;

    public T1 result => this.second;

    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        Pair3<T0, T1> x;
        // The same instance is equal at once; a pair with other type arguments fails the type test
        // and is unequal.
        return ReferenceEquals(this, obj) || (obj is Pair3<T0, T1> && (x = (Pair3<T0, T1>)obj) != null && EqualityComparer<T0>.Default.Equals(this.first, x.first) && EqualityComparer<T1>.Default.Equals(this.second, x.second));
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        // unchecked lets the multiplications wrap on overflow instead of throwing when built with
        // overflow checking.
        return unchecked((427138064 * -1521134295 + EqualityComparer<T0>.Default.GetHashCode(this.first)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(this.second));
    }

    [DebuggerHidden]
    public override string ToString()
    {
        // A null format provider means the current culture, so a pair of 3 and "abc" prints as (3,
        // abc).
        return string.Format(null, "({0}, {1})", this.value, this.result);
    }
}
