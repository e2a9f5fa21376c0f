/*
 * CAD programs for service commands, with the same names and values as CADProgramEnum.
 */
namespace PluginCore.RPC
{
    public enum CADServiceCommandsCADProgramEnum
    {
        Revit = 1,
        ArchiCAD = 2,
        Navisworks = 3,
        Tekla = 4,
    }

}
