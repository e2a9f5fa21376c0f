/*
 * An immutable pair of two values that compares and hashes by the contents of both. Equals and
 * GetHashCode use the default comparers of each type argument, so two pairs holding equal values
 * are equal and hash alike. ToString builds its text from a format string looked up by key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

internal sealed class Pair3<T0, T1>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T0 value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T1 result;

	[DebuggerHidden]
	public Pair3(T0 Value, T1 Result)
	{
		value = Value;
		result = Result;
	}

	public T0 Value
	{
		get
		{
			return value;
		}
	}

	public T1 Result
	{
		get
		{
			return result;
		}
	}

	[DebuggerHidden]
	public override bool Equals(object obj)
	{
		Pair3<T0, T1> other = obj as Pair3<T0, T1>;
		// The `==` operator is not overloaded here, so this is a reference check. A null `other`
		// (a null or foreign-typed `obj`) falls through to false.
		if (this == other)
		{
			return true;
		}
		if (other != null && EqualityComparer<T0>.Default.Equals(value, other.value))
		{
			return EqualityComparer<T1>.Default.Equals(result, other.result);
		}
		return false;
	}

	[DebuggerHidden]
	public override int GetHashCode()
	{
		// The unchecked constants seed the hash and multiply it between components, so the order
		// of Value and Result changes the hash.
		int hash = unchecked(-1277039024 * -1521134295);
		hash = unchecked((hash + EqualityComparer<T0>.Default.GetHashCode(value)) * -1521134295);
		return unchecked(hash + EqualityComparer<T1>.Default.GetHashCode(result));
	}

	[DebuggerHidden]
	public override string ToString()
	{
		IFormatProvider formatProvider = null;
		string format = ResourceStrings.LookupString(-337293100);
		object[] formatArgs = new object[2];
		// A null component is passed to the format as null rather than calling ToString on it.
		formatArgs[0] = (value != null) ? value.ToString() : null;
		formatArgs[1] = (result != null) ? result.ToString() : null;
		return string.Format(formatProvider, format, formatArgs);
	}
}
