using System;

/// <summary>
/// Thrown when a composed name (CompositeItem, CompositeChoice) is built from fewer than two distinct parts.
/// </summary>
internal sealed class TooFewItemsException : Exception
{
    public TooFewItemsException(int count)
        : base("A composed name needs at least two distinct parts, but it got " + count + ".")
    {
        Count = count;
    }

    public int Count { get; }
}
