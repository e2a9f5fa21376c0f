/*
 * Supported CAD programs numbered 1 to 4, with no zero member.
 */
namespace PluginCore.RPC
{
    public enum CADProgramEnum
    {
        Revit = 1,
        ArchiCAD = 2,
        Navisworks = 3,
        Tekla = 4,
    }

}
