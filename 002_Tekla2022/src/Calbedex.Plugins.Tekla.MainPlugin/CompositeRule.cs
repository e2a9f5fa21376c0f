using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class CompositeRule : NamedEntity
{
    private readonly IVersionToken _filterOperandLeft;
    private readonly IVersionToken _filterOperandRight;

    public CompositeRule(IVersionToken filterOperandLeft, IVersionToken filterOperandRight)
    {
        _filterOperandLeft = filterOperandLeft;
        _filterOperandRight = filterOperandRight;

        if (!IsSupportedLeftOperand(filterOperandLeft))
        {
            throw new ArgumentOutOfRangeException(nameof(filterOperandLeft), $"Invalid {nameof(filterOperandLeft)} operand: {filterOperandLeft.GetVersion()}");
        }
    }

    public override string GetVersion()
    {
        return $"({_filterOperandLeft.GetVersion()}) = ({_filterOperandRight.GetVersion()})";
    }

    public override IReadOnlyList<string> GetTags()
    {
        return _filterOperandLeft.GetTags().Concat(_filterOperandRight.GetTags()).ToList();
    }

    public override IVersionToken Next()
    {
        return this;
    }

    public override IVersionToken CreateWithValue()
    {
        return new CompositeItem(new IVersionToken[] { this, new LeafNode() });
    }

    public override bool IsNewer()
    {
        return false;
    }

    private static bool IsSupportedLeftOperand(IVersionToken filterOperandLeft)
    {
        if (filterOperandLeft is CompositeItem compositeItem)
        {
            return compositeItem.Items.Where(item => !(item is LeafNode)).All(IsSupportedLeftOperand);
        }

        return filterOperandLeft is EmptyNode || filterOperandLeft is Node || filterOperandLeft is ItemNode || filterOperandLeft is CommandGroup;
    }
}
