/*
 * Wraps a value with an explicit empty flag, so callers check HasValue or IsEmpty before GetValue,
 * which throws InvalidOperationException when empty.
 */
using System;

[Metadata]
internal struct Optional<T0>
{
  private readonly bool isEmpty;

  private readonly T0 value;

  internal Optional(T0 value, bool isEmpty)
  {
    this.value = value;
    this.isEmpty = isEmpty;
  }

  public T0 GetValue()
  {
    if (isEmpty)
      throw new InvalidOperationException(StringPool.GetString(744416395));
    return value;
  }

  public bool HasValue()
  {
    return !isEmpty;
  }

  public bool IsEmpty()
  {
    return isEmpty;
  }

  public static Optional<T0> Empty()
  {
    return new Optional<T0>(default(T0), true);
  }

  public static Optional<T0> Of(T0 value)
  {
    return new Optional<T0>(value, false);
  }

  /// <summary>
  /// True converts to Empty, and false converts to a non-empty Optional that holds default(T0).
  /// </summary>
  public static implicit operator Optional<T0>(bool empty)
  {
    if (empty)
      return Optional<T0>.Empty();
    return Optional<T0>.Of(default(T0));
  }

  public static implicit operator Optional<T0>(T0 value)
  {
    return Optional<T0>.Of(value);
  }

  /// <summary>
  /// Returns the empty flag, so true means no value, and converting a bool in and back out gives
  /// the same bool.
  /// </summary>
  public static implicit operator bool(Optional<T0> optional)
  {
    return optional.isEmpty;
  }
}
