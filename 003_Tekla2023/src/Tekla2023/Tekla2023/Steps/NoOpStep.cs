/*
 * A step that leaves itself unchanged: it has a label looked up in the string table, no
 * dependencies and no group flag, and both Simplify and Optimize return the same instance.
 */
using System.Collections.Generic;

internal sealed class NoOpStep : ComponentBase
{
    public sealed override string Label()
    {
        return StringTable.GetString(-260609592);
    }

    public sealed override IReadOnlyList<string> Dependencies()
    {
        return new List<string>();
    }

    public sealed override IVersion Simplify()
    {
        return this;
    }

    public sealed override IVersion Optimize()
    {
        return this;
    }

    public sealed override bool IsGroup()
    {
        return false;
    }
}
