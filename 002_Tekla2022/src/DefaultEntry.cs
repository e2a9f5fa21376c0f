using System.Collections.Generic;

internal sealed class DefaultEntry : NamedEntity
{
    public sealed override string GetVersion()
    {
        return "NOTCONNECTED ALL BARS MUST BE CONNECTED TO AT LEAST 4 ELEMENTS.";
    }

    public sealed override IReadOnlyList<string> GetTags()
    {
        return new List<string>();
    }

    public sealed override IVersionToken Next()
    {
        return this;
    }

    public sealed override IVersionToken CreateWithValue()
    {
        return this;
    }

    public sealed override bool IsNewer()
    {
        return false;
    }
}
