using Calbedex.Plugins.Tekla.Upload;

public static class DataTypeParser
{
    public static DataType ParseDataType(string value)
    {
        string type = value.ToLower();
        if (type == ResourceStrings.LookupString(-337299650) || type == ResourceStrings.LookupString(-337299661))
        {
            return DataType.String;
        }

        if (type == ResourceStrings.LookupString(-337299677) || type == ResourceStrings.LookupString(-337299696))
        {
            return DataType.Double;
        }

        if (type == ResourceStrings.LookupString(-337299708) || type == ResourceStrings.LookupString(-337299592))
        {
            return DataType.Integer;
        }

        return DataType.None;
    }

    /// <summary>
    /// The Tekla unit type of a property from its unit name; the names of the unit types that 002's copy
    /// (TeklaTypeParser.ParseUnitType) checks first are lost with its string table, so the type is read as there
    /// when none of them matches: from the property name (ParseUnitTypeFallback).
    /// </summary>
    public static Tekla.Structures.Dialog.dotdiaUnitTypes_e ParseUnitType(string type, string name)
    {
        return ParseUnitTypeFallback(name);
    }

    /// <summary>The unit type of a property that names no unit: yes/no for a boolean, else none.</summary>
    public static Tekla.Structures.Dialog.dotdiaUnitTypes_e ParseUnitTypeFallback(string name)
    {
        if ((name ?? string.Empty).ToLower() == "boolean")
        {
            return (Tekla.Structures.Dialog.dotdiaUnitTypes_e)10;
        }

        return 0;
    }
}
