using System;

/// <summary>
/// Thrown by a mapping when it meets an enum value that it has no counterpart for.
/// </summary>
internal sealed class UnsupportedEnumException : Exception
{
    public UnsupportedEnumException(Enum value)
        : base(string.Format("The value {0} of {1} is not supported here.", value, value?.GetType().Name))
    {
        Value = value;
    }

    public Enum Value { get; }
}
