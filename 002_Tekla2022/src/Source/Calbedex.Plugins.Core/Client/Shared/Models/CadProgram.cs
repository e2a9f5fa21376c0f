/*
 * Fixed numbers for CAD applications, with 0 reserved for Unknown.
 */
namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    public enum CadProgram
    {
        Unknown = 0,
        Revit = 1,
        ArchiCad = 2,
        Navisworks = 3,
        Tekla = 4,
    }
}
