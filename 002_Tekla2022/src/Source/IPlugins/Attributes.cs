/*
 * Attribute for fields that stores a text label, which can be changed after construction.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
sealed class LabelAttribute : Attribute
{
    public LabelAttribute(string label) =>
        this.Label = label;

    public string Label { get; set; }
}
