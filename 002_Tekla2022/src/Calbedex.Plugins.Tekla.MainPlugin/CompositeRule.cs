/*
 * Represents an equality pairing of two version keys: Name renders as "(left) = (right)" and
 * Aliases lists the left operand's aliases followed by the right's. The constructor stores both
 * operands, then rejects an unsupported left operand with ArgumentOutOfRangeException; the right
 * operand is not checked. GetParent returns the rule itself, and Source wraps it with a fresh
 * ChildNode in a CompositeItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class CompositeRule : NamedItem
{
    private readonly IVersionKey _filterOperandLeft;
    private readonly IVersionKey _filterOperandRight;

    public CompositeRule(IVersionKey filterOperandLeft, IVersionKey filterOperandRight)
    {
        _filterOperandLeft = filterOperandLeft;
        _filterOperandRight = filterOperandRight;

        if (!IsSupportedLeftOperand(filterOperandLeft))
        {
            throw new ArgumentOutOfRangeException(nameof(filterOperandLeft), $"Invalid {nameof(filterOperandLeft)} operand: {filterOperandLeft.Name()}");
        }
    }

    public override string Name()
    {
        return $"({_filterOperandLeft.Name()}) = ({_filterOperandRight.Name()})";
    }

    public override IReadOnlyList<string> Aliases()
    {
        // Duplicates across the two alias lists are kept, since Concat does not remove repeats.
        return _filterOperandLeft.Aliases().Concat(_filterOperandRight.Aliases()).ToList();
    }

    public override IVersionKey GetParent()
    {
        return this;
    }

    public override IVersionKey Source()
    {
        return new CompositeItem(new IVersionKey[] { this, new ChildNode() });
    }

    public override bool IsReadOnly()
    {
        return false;
    }

    private static bool IsSupportedLeftOperand(IVersionKey filterOperandLeft)
    {
        if (filterOperandLeft is CompositeItem compositeItem)
        {
            // ChildNode entries are skipped, so [Node, ChildNode] passes; an empty composite, or
            // one holding only ChildNode, passes because All is true on an empty sequence; nested
            // composites are checked recursively.
            return compositeItem.Items.Where(item => !(item is ChildNode)).All(IsSupportedLeftOperand);
        }

        return filterOperandLeft is EmptyNode || filterOperandLeft is Node || filterOperandLeft is ItemNode || filterOperandLeft is CommandGroup;
    }
}
