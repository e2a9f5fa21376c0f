/*
 * An immutable generic pair with value equality. Two pairs are equal when both components match
 * under the default equality comparers, and the hash code combines the same two components.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

internal sealed class Pair4<T0, T1> {
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private readonly T0 _value;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private readonly T1 _result;

[DebuggerHidden]
public Pair4(T0 Value, T1 Result) {
this._value = Value;
this._result = Result;
}

public T0 Value { get { return _value; } }

public T1 Result { get { return _result; } }

[DebuggerHidden]
public override bool Equals(object obj) {
// `as` yields null for objects of any other type, so they fall through to false. The same
// reference returns true early.
Pair4<T0, T1> other = (obj as Pair4<T0, T1>); if (this == other)
return true;

if (other != null && EqualityComparer<T0>.Default.Equals(_value, other._value))
return EqualityComparer<T1>.Default.Equals(_result, other._result);

return false;
}

[DebuggerHidden]
public override int GetHashCode() {
// Multiply-and-add hash. The seed product overflows int, so unchecked is needed for this constant
// expression to compile.
return (unchecked(-1277039024 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(_value)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(_result);
}

[DebuggerHidden]
public override string ToString() {
// A null component is passed to the format as null rather than being converted with ToString.
return string.Format(null, StringPool.GetString(744462347), new object[] {
_value == null ? null : _value.ToString(),
_result == null ? null : _result.ToString()
});
}
}
