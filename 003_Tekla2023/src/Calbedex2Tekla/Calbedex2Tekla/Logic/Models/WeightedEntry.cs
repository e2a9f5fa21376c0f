/*
 * An XML element node carrying a key, a description and a numeric weight. The constructor rejects
 * blank text and non-finite weights before storing anything, so a built instance always holds
 * usable values. ToXElement then extends the base element with these three values as attributes.
 */
using System;
using System.Xml.Linq;

internal sealed class WeightedEntry : ElementNode
{
    private readonly string key;
    private readonly double weight;
    private string description;

    public WeightedEntry(string key, string description, double weight)
    {
        if (string.IsNullOrWhiteSpace(key))
        {
            throw new ArgumentException(StringTable.GetString(-260658565));
        }
        if (string.IsNullOrWhiteSpace(description))
        {
            throw new ArgumentException(StringTable.GetString(-260658686));
        }
        // NaN and both infinities throw; the message is formatted from the same string table entry
        // that later names the weight attribute, followed by the rejected value.
        if (double.IsNaN(weight) || double.IsPositiveInfinity(weight) || double.IsNegativeInfinity(weight))
        {
            throw new ArgumentException(string.Format(StringTable.GetString(-260658651), StringTable.GetString(-260659481), weight));
        }

        this.key = key;
        SetDescription(description);
        this.weight = weight;
    }

    public override string GetElementName()
    {
        return StringTable.GetString(-260659635);
    }

    public string GetDescription()
    {
        return description;
    }

    private void SetDescription(string value)
    {
        description = value;
    }

    public override XElement ToXElement()
    {
        // Builds on the element returned by the base class; SetAttributeValue overwrites any
        // attribute of the same name already present there.
        XElement element = base.ToXElement();
        element.SetAttributeValue(StringTable.GetString(-260686168), key);
        element.SetAttributeValue(StringTable.GetString(-260659570), GetDescription());
        element.SetAttributeValue(StringTable.GetString(-260659481), weight);
        return element;
    }
}
