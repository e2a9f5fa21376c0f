using System.Collections.Generic;
using System.Globalization;
using Tekla.Structures.Dialog;

/// <summary>
/// The label and the number of decimals of each unit type, as the user-defined unit files give them
/// (TeklaAttributeExporter.LoadCache registers them while it reads those files).
/// </summary>
public static class UnitHelper
{
    private static readonly Dictionary<dotdiaUnitTypes_e, string> labels = new Dictionary<dotdiaUnitTypes_e, string>();

    private static readonly Dictionary<dotdiaUnitTypes_e, int> decimals = new Dictionary<dotdiaUnitTypes_e, int>();

    public static void RegisterUnit(dotdiaUnitTypes_e unitType, string label, int decimalPlaces)
    {
        if (!string.IsNullOrEmpty(label))
        {
            labels[unitType] = label;
        }
        if (decimalPlaces > 0)
        {
            decimals[unitType] = decimalPlaces;
        }
    }

    /// <summary>The label of the unit (mm, m, kg, ...), or null when the unit type has none.</summary>
    public static string GetUnitLabel(dotdiaUnitTypes_e unitType)
    {
        return labels.TryGetValue(unitType, out string label) ? label : null;
    }

    /// <summary>The value with the decimals of its unit type (all when unknown), invariant, optionally with its label.</summary>
    public static string FormatDoubleUnitValue(double value, dotdiaUnitTypes_e unitType, bool withLabel)
    {
        string text = decimals.TryGetValue(unitType, out int places)
            ? value.ToString("F" + places, CultureInfo.InvariantCulture)
            : value.ToString("R", CultureInfo.InvariantCulture);
        string label = GetUnitLabel(unitType);
        return withLabel && label != null ? text + " " + label : text;
    }
}
