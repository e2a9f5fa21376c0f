using Calbedex.Plugins.Core.Client.Shared.Models;
using Newtonsoft.Json.Linq;

internal static class CadProgramExtensions
{
    public static CadModels.CadProgramEnum ToCadProgramEnum(this CadProgram This)
    {
        switch (This)
        {
            case CadProgram.ArchiCad:
                return CadModels.CadProgramEnum.ArchiCAD;
            case CadProgram.Navisworks:
                return CadModels.CadProgramEnum.Navisworks;
            case CadProgram.Revit:
                return CadModels.CadProgramEnum.Revit;
            case CadProgram.Tekla:
                return CadModels.CadProgramEnum.Tekla;
            default:
                return CadModels.CadProgramEnum.Unknown;
        }
    }
}
