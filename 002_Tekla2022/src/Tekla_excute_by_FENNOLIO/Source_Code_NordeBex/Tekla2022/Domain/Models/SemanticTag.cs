/*
 * Base for version tokens whose equality and hash code come only from the GetVersion string;
 * subclasses supply every other member.
 */
using System;
using System.Collections.Generic;

internal abstract class NamedEntity : IVersionToken, IEquatable<IVersionToken>
{
    public abstract string GetVersion();
    public abstract IReadOnlyList<string> GetTags();

    public abstract IVersionToken Next();

    public abstract IVersionToken CreateWithValue();

    public abstract bool IsNewer();

    public virtual bool Equals(IVersionToken other)
    {
        if (other == null) return false;
        // Tags are ignored, so two tokens with the same version string are equal even when their
        // tags differ.
        return this.GetVersion() == other.GetVersion();
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as IVersionToken);
    }

    public override int GetHashCode()
    {
        // GetVersion must not return null here, or GetHashCode throws.
        return GetVersion().GetHashCode();
    }
}
