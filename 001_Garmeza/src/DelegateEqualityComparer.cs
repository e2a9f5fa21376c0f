/*
 * Compares items by a key that the supplied selector extracts, using the key's own Equals and
 * GetHashCode, so items that share a key count as equal.
 */
using System;
using System.Collections.Generic;

internal sealed class DelegateEqualityComparer<T> : EqualityComparer<T>
{
    private readonly Func<T, object> _keySelector;

    public DelegateEqualityComparer(Func<T, object> keySelector)
    {
        _keySelector = keySelector;
    }

    public override bool Equals(T x, T y)
    {
        return _keySelector(x).Equals(_keySelector(y));
    }

    public override int GetHashCode(T obj)
    {
        return _keySelector(obj).GetHashCode();
    }
}
