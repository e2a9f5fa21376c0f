using System;

/// <summary>
/// Gives a field a label.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
internal sealed class LabelAttribute : Attribute
{
    public LabelAttribute(string label)
    {
        this.Label = label;
    }

    public string Label { get; set; }
}
