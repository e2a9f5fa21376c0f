/*
 * Immutable generic pair with value equality: two pairs are equal when both components match under
 * their default equality comparers, and the hash mixes both components so equal pairs hash alike.
 */
using System.Collections.Generic;
using System.Diagnostics;

#nullable disable
internal sealed class Pair2<T0, T1>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly T0 first;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly T1 second;

  [DebuggerHidden]
  public Pair2(T0 first, T1 second)
  {
    this.first = first;
    this.second = second;
  }

  public T0 First() => this.first;

  public T1 Second() => this.second;

  [DebuggerHidden]
  public override bool Equals(object obj) => this == obj || obj is Pair2<T0, T1> other && EqualityComparer<T0>.Default.Equals(this.first, other.first) && EqualityComparer<T1>.Default.Equals(this.second, other.second);

  [DebuggerHidden]
  public override int GetHashCode() => unchecked((352133983 * -1521134295 + EqualityComparer<T0>.Default.GetHashCode(this.first)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(this.second));

  [DebuggerHidden]
  public override string ToString() => string.Format(null, ResourceStrings.LookupString(-337367709), this.first?.ToString(), this.second?.ToString());
}
