using System;

internal sealed class NameFormatter
{
    public string FormatName(string? value)
    {
        return LowerFirstLetter(value);
    }

    public string FormatTitle(string? value)
    {
        return LowerFirstLetter(value);
    }

    public string FormatLabel(string? value)
    {
        return LowerFirstLetter(value);
    }

    public string FormatKey(string? value)
    {
        return LowerFirstLetter(value);
    }

    /// <summary>
    /// The external id of the Calbedex model that the export updates (the building page keeps it in the options'
    /// Author when the chosen model has one), or null when the export makes a new model.
    /// </summary>
    public static string GetBoxesText(App.Wizard.DrawingExport options)
    {
        return options.Author;
    }

    public static string LowerFirstLetter(string? value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }

        var condition = value.Length <= 1
                        || char.IsUpper(value!, 1);
        return condition
               ? value
               : value.Substring(0, 1).ToLower() + value.Substring(1);
    }
}
