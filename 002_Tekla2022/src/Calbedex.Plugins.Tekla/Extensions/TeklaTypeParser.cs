/*
 * Maps type names read as text to the plugin's DataType values and to Tekla dialog unit types.
 * When no pooled name matches, it falls back to a default unit type.
 */
using Tekla.Structures.Dialog;

public static class TeklaTypeParser
{
    public static Calbedex.Plugins.Tekla.Upload.DataType ParseDataType(string type)
    {
        // Lowercasing makes the literal comparisons case-insensitive; a null type throws here.
        string type_lower = type.ToLower();

        if (type_lower == "string" || type_lower == StringPool.GetString(744487970))
            return Calbedex.Plugins.Tekla.Upload.DataType.String;

        if (type_lower == "double" || type_lower == StringPool.GetString(744488007))
            return Calbedex.Plugins.Tekla.Upload.DataType.Double;

        if (type_lower == "int" || type_lower == "integer")
            return Calbedex.Plugins.Tekla.Upload.DataType.Integer;

        return Calbedex.Plugins.Tekla.Upload.DataType.None;
    }

    /// <summary>
    /// Checks type against the pooled names in order and returns the first match; these comparisons
    /// are case-sensitive. With no match, the result depends on the second argument, text, and not
    /// on type.
    /// </summary>
    public static dotdiaUnitTypes_e ParseUnitType(string type, string text)
    {
        if (type == StringPool.GetString(744483141))
            return (dotdiaUnitTypes_e)10;

        if (type == StringPool.GetString(744488071))
            return (dotdiaUnitTypes_e)5;

        if (type == StringPool.GetString(744488111))
            return (dotdiaUnitTypes_e)20;

        if (type == StringPool.GetString(744488033))
            return (dotdiaUnitTypes_e)102;

        if (type == StringPool.GetString(744488098))
            return (dotdiaUnitTypes_e)401;

        if (type == StringPool.GetString(744488082))
            return (dotdiaUnitTypes_e)32;

        if (type == StringPool.GetString(744488153))
            return (dotdiaUnitTypes_e)40;

        if (type == StringPool.GetString(744488129))
            return (dotdiaUnitTypes_e)131;

        if (type == StringPool.GetString(744488123))
            return (dotdiaUnitTypes_e)100;

        return ParseDefaultUnitType(text);
    }

    public static dotdiaUnitTypes_e ParseDefaultUnitType(string type)
    {
        // Any casing of "boolean" maps to 10, the same value as the first pooled match above;
        // everything else maps to 0.
        string type_lower = type.ToLower();

        if (type_lower == "boolean")
            return (dotdiaUnitTypes_e)10;

        return (dotdiaUnitTypes_e)0;
    }
}
