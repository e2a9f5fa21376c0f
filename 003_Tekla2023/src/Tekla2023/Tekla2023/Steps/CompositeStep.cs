/*
 * A component step with a label looked up in the string table, no dependencies and no group flag;
 * Simplify returns the same instance, while Optimize wraps it in a composite.
 */
using System.Collections.Generic;

internal sealed class CompositeStep : ComponentBase
{
    public sealed override string Label()
    {
        return StringTable.GetString(-260659960);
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
        // This instance goes at index 0 and a new LeafNode at index 1.
        IVersion[] parts = new IVersion[2];
        parts[0] = this;
        parts[1] = new LeafNode();
        return new CompositeComponent(parts);
    }

    public sealed override bool IsGroup()
    {
        return false;
    }
}
