/*
 * Turns plugin file types and standard data types into display strings fetched from the resource
 * table by numeric key; any enum value without a matching case throws NotImplementedException.
 */
using System;

internal static class EnumExtensions
{
    public static string GetDisplayName(this PluginSettingFileType pluginType)
    {
        switch (pluginType)
        {
            // Ifc, Dwg, Dxf and Novados fall through to one shared key, so all four show the same
            // text.
            case PluginSettingFileType.Ifc:
            case PluginSettingFileType.Dwg:
            case PluginSettingFileType.Dxf:
            case PluginSettingFileType.Novados:
                return ResourceStrings.LookupString(-337307413);
            case PluginSettingFileType.Revit:
                return ResourceStrings.LookupString(-337307427);
            case PluginSettingFileType.Word:
                return ResourceStrings.LookupString(-337307435);
            case PluginSettingFileType.Excel:
                return ResourceStrings.LookupString(-337307442);
            case PluginSettingFileType.Pdf:
                return ResourceStrings.LookupString(-337307450);
            case PluginSettingFileType.Image:
                return ResourceStrings.LookupString(-337306823);
            case PluginSettingFileType.Navisworks:
                return ResourceStrings.LookupString(-337306829);
            case PluginSettingFileType.Sketchup:
                return ResourceStrings.LookupString(-337306842);
        }

        // Reached for any value with no case above, including integers cast to the enum that match
        // no named member.
        throw new NotImplementedException();
    }

    public static string GetDisplayName(this StandartFileDataType dataType)
    {
        switch (dataType)
        {
            case StandartFileDataType.File:
                return ResourceStrings.LookupString(-337304884);
            case StandartFileDataType.Object:
                return ResourceStrings.LookupString(-337297922);
        }

        // Only File and Object are mapped; every other value ends here.
        throw new NotImplementedException();
    }
}
