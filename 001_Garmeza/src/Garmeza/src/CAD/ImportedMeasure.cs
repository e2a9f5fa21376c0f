/*
 * Holds one imported measure definition and derives its scale factor from the units text when
 * constructed; its dimensions can later be replaced from a configuration record. The factor comes
 * from two regular expressions, one naming a unit and one carrying a number.
 */
using System.Globalization;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

internal sealed class ImportedMeasure
{
    public string Id;
    public string Title;
    public string Description;
    public string Units;
    public Vector2D Style;
    public Batch Kind;
    public ModeKind Category;
    public bool IsDefault;
    public Bounds3 Dimensions;
    [DataMember(IsRequired = false)]
    public double Factor;
    [DataMember(IsRequired = false)]
    public LongId? Limit;

    public ImportedMeasure(string id, string title, string description, string units, Vector2D style, Batch kind, ModeKind category, bool isDefault, Bounds3 dimensions)
    {
        Id = id;
        Title = title;
        Description = description;
        Units = units;
        Style = style;
        Kind = kind;
        Category = category;
        IsDefault = isDefault;
        Dimensions = dimensions;
        Factor = GetUnitScale(units);
        Limit = null;
    }

    /// <summary>
    /// Same as the first constructor except that the limit comes from the caller instead of being
    /// null.
    /// </summary>
    public ImportedMeasure(string id, string title, string description, string units, Vector2D style, Batch kind, ModeKind category, bool isDefault, Bounds3 dimensions, LongId? limit)
    {
        Id = id;
        Title = title;
        Description = description;
        Units = units;
        Style = style;
        Kind = kind;
        Category = category;
        IsDefault = isDefault;
        Dimensions = dimensions;
        Limit = limit;
        Factor = GetUnitScale(units);
    }

    /// <summary>
    /// Replaces Dimensions with a new Bounds3 built from the record's four values; the previous
    /// object is not modified.
    /// </summary>
    public void FillDimensions(ConfigRecord config)
    {
        Bounds3 dimensions = new Bounds3();
        dimensions.Limit = config.GetLimit();
        dimensions.IsEnabled = config.GetIsEnabled();
        dimensions.Tolerance = config.GetTolerance();
        dimensions.Threshold = config.GetThreshold();
        Dimensions = dimensions;
    }

    private static double GetUnitScale(string units)
    {
        // The units text must not be null, since Regex.Match throws ArgumentNullException for null
        // input.
        Match match = Regex.Match(units, ResourceStrings.LookupString(-337308413));
        // A match returns a fixed factor only when its first group equals one of two looked-up
        // names; any other name falls through to the number pattern.
        if (match.Success)
        {
            string unit = match.Groups[1].Value;
            if (unit == ResourceStrings.LookupString(-337308310))
            {
                return 0.3048;
            }
            if (unit == ResourceStrings.LookupString(-337308317))
            {
                return 0.3048006096012192;
            }
        }

        Match number = Regex.Match(units, ResourceStrings.LookupString(-337308329));
        if (number.Success)
        {
            // The invariant culture makes a captured "0.001" parse as 0.001 whatever the machine's
            // decimal separator.
            return double.Parse(number.Groups[1].Value, CultureInfo.InvariantCulture);
        }
        // Units matching neither pattern scale by 1.
        return 1d;
    }
}
