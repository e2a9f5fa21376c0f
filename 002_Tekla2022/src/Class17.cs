/*
 * Maps the plugin's CadProgram values onto the API client's CadProgramEnum, one case per known
 * program, so callers can pass the current program to BuildingApiClient.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Newtonsoft.Json.Linq;

internal static class CadProgramExtensions
{
    public static BuildingApiClient.CadProgramEnum ToCadProgramEnum(this CadProgram This)
    {
        switch (This)
        {
            case CadProgram.ArchiCad:
                return BuildingApiClient.CadProgramEnum.ArchiCAD;
            case CadProgram.Navisworks:
                return BuildingApiClient.CadProgramEnum.Navisworks;
            case CadProgram.Revit:
                return BuildingApiClient.CadProgramEnum.Revit;
            case CadProgram.Tekla:
                return BuildingApiClient.CadProgramEnum.Tekla;
            // Any value outside the four listed cases becomes Unknown instead of throwing.
            default:
                return BuildingApiClient.CadProgramEnum.Unknown;
        }
    }
}
