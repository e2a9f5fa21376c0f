/*
 * Treats items as equal when the keys the selector returns are equal, using those keys' Equals and
 * GetHashCode; a null key for x or for a hashed item throws.
 */
using System;
using System.Collections.Generic;

internal sealed class KeySelectorComparer<T> : EqualityComparer<T>
{
	private readonly Func<T, object> keySelector;

	public KeySelectorComparer(Func<T, object> keySelector)
	{
		this.keySelector = keySelector;
	}

	public override bool Equals(T x, T y)
	{
		return this.keySelector(x).Equals(this.keySelector(y));
	}

	public override int GetHashCode(T obj)
	{
		return this.keySelector(obj).GetHashCode();
	}
}
