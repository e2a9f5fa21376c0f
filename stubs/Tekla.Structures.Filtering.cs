// Stand-in for the Tekla Structures Open API (Tekla.Structures.Filtering and .Categories), not Tekla's code.
using System.Collections;
using System.Collections.Generic;

namespace Tekla.Structures.Filtering
{
    public enum NumericOperatorType
    {
        IS_EQUAL,
        IS_NOT_EQUAL,
        SMALLER_THAN,
        SMALLER_OR_EQUAL,
        GREATER_THAN,
        GREATER_OR_EQUAL
    }

    public enum OperatorType
    {
        AND,
        OR
    }

    /// <summary>Base of everything that can stand in a filter expression.</summary>
    public abstract class FilterExpression
    {
    }

    /// <summary>A named object property that a filter compares.</summary>
    public abstract class DataFilterExpression : FilterExpression
    {
    }

    /// <summary>A numeric property that a filter compares.</summary>
    public abstract class NumericFilterExpression : DataFilterExpression
    {
    }

    /// <summary>A constant to compare a numeric property with.</summary>
    public class NumericConstantFilterExpression : FilterExpression
    {
        public NumericConstantFilterExpression(TeklaStructuresDatabaseTypeEnum value)
        {
            Value = (int)value;
        }

        public NumericConstantFilterExpression(double value)
        {
            Value = value;
        }

        public double Value { get; private set; }
    }

    /// <summary>Property, operator and value.</summary>
    public class BinaryFilterExpression : FilterExpression
    {
        public BinaryFilterExpression(NumericFilterExpression left, NumericOperatorType operatorType, NumericConstantFilterExpression right)
        {
            Left = left;
            Operator = operatorType;
            Right = right;
        }

        public FilterExpression Left { get; private set; }

        public NumericOperatorType Operator { get; private set; }

        public FilterExpression Right { get; private set; }
    }

    /// <summary>One expression of a collection with the operator that joins it to the next.</summary>
    public class BinaryFilterExpressionItem
    {
        public BinaryFilterExpressionItem(FilterExpression expression)
            : this(expression, OperatorType.AND)
        {
        }

        public BinaryFilterExpressionItem(FilterExpression expression, OperatorType operatorType)
        {
            Expression = expression;
            Operator = operatorType;
        }

        public FilterExpression Expression { get; private set; }

        public OperatorType Operator { get; private set; }
    }

    /// <summary>A list of filter expressions.</summary>
    public class BinaryFilterExpressionCollection : FilterExpression, IEnumerable<BinaryFilterExpressionItem>
    {
        private readonly List<BinaryFilterExpressionItem> items = new List<BinaryFilterExpressionItem>();

        public int Count
        {
            get { return items.Count; }
        }

        public void Add(BinaryFilterExpressionItem item)
        {
            items.Add(item);
        }

        public IEnumerator<BinaryFilterExpressionItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}

namespace Tekla.Structures.Filtering.Categories
{
    public static class ObjectFilterExpressions
    {
        /// <summary>The object type (compared with a TeklaStructuresDatabaseTypeEnum value).</summary>
        public class Type : NumericFilterExpression
        {
        }
    }
}
