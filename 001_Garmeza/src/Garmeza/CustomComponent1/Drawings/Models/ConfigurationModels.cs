/*
 * Numbers the CAD programs that BuildRequest attaches to every request, starting at one.
 */
namespace PririLorExport
{
    partial class SiteDataClient
    {
        public enum CADServiceCommandsCADProgramEnum
        {
            Revit = 1,
            ArchiCAD = 2,
            Navisworks = 3,
            Tekla = 4,
        }
    }
}
