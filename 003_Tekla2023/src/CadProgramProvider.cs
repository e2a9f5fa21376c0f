using Calbedex.Plugins.Core.Client.Shared.Models;
using PluginCore.RPC;

namespace App.Wizard
{
    /// <summary>
    /// The CAD program that the start registered (ValidationState) and the folder of the open model: the window
    /// titles of the plug-in (IssueWindow) name them.
    /// </summary>
    internal static class CadProgramProvider
    {
        public static CADServiceCommandsCADProgramEnum GetCadProgram()
        {
            switch (ValidationState.GetProgramType())
            {
                case CadProgram.Revit:
                    return CADServiceCommandsCADProgramEnum.Revit;
                case CadProgram.ArchiCad:
                    return CADServiceCommandsCADProgramEnum.ArchiCAD;
                case CadProgram.Navisworks:
                    return CADServiceCommandsCADProgramEnum.Navisworks;
                case CadProgram.Tekla:
                    return CADServiceCommandsCADProgramEnum.Tekla;
                default:
                    return default(CADServiceCommandsCADProgramEnum);
            }
        }

        public static string GetLocation()
        {
            return new Tekla.Structures.Model.Model().GetInfo().ModelPath;
        }
    }
}
