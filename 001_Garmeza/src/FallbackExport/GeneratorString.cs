using System;
using System.Collections.Generic;

/// <summary>
/// Items are equal when their Name() values match, and the hash comes from Name() alone, so the two
/// stay consistent. Aliases, parent, source and read-only state take no part in equality.
/// </summary>
internal abstract class NamedItem :
    IVersionKey,
    IEquatable<IVersionKey>
{
    public abstract string
    Name();

    public abstract
        IReadOnlyList<string>
    Aliases();

    public abstract
        IVersionKey
    GetParent();

    public abstract
        IVersionKey
    Source();

    public abstract
        bool
    IsReadOnly();

    public virtual bool Equals(
        IVersionKey? other)
    {
        // A null other is never equal.
        if (other is
            null)
        {
            return false;
        }

        return
            Name() ==
            other.Name();
    }

    public override bool Equals(
        object? obj)
    {
        // Objects that aren't IVersionKey become null here and so compare unequal.
        return Equals(
            obj as
            IVersionKey);
    }

    public override int GetHashCode()
    {
        return
            Name()
                .GetHashCode();
    }
}
