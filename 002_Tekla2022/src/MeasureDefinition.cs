/*
 * Holds a named and described numeric value as a model node and writes it to XML. The constructor
 * rejects a blank name or description and any non-finite value. The description is set only
 * through the private setter, so ToXElement writes a non-blank name, a non-blank description and a
 * finite number.
 */
using System;
using System.Xml.Linq;

internal sealed class MeasureDefinition : ModelNode
{
    private readonly string _name;
    private readonly double _value;
    private string _description;

    public MeasureDefinition(string name, string description, double value)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentException(StringPool.GetString(744389559));
        }
        if (string.IsNullOrWhiteSpace(description))
        {
            throw new ArgumentException(StringPool.GetString(744389582));
        }
        // Rejects NaN and both infinities. For example, 1.0/0.0 fails here, while 0 and negative
        // values are accepted.
        if (double.IsNaN(value) || double.IsPositiveInfinity(value) || double.IsNegativeInfinity(value))
        {
            // The message is built from a pooled format template and includes the rejected value.
            throw new ArgumentException(string.Format(StringPool.GetString(744389609), StringPool.GetString(744388395), value));
        }

        this._name = name;
        SetDescription(description);
        this._value = value;
    }

    public override string GetElementName()
    {
        return StringPool.GetString(744388481);
    }

    public string GetDescription()
    {
        return this._description;
    }

    private void SetDescription(string value)
    {
        this._description = value;
    }

    public override XElement ToXElement()
    {
        // Builds on the base element so whatever the base writes is kept. SetAttributeValue
        // replaces any attribute of the same name that the base already set.
        XElement element = base.ToXElement();
        element.SetAttributeValue(StringPool.GetString(744419172), this._name);
        element.SetAttributeValue(StringPool.GetString(744388418), GetDescription());
        element.SetAttributeValue(StringPool.GetString(744388395), this._value);
        return element;
    }
}
