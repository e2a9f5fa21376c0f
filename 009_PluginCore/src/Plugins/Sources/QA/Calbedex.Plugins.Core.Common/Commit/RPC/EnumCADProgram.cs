namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Calbedex client Modules
    /// </summary>
    public enum CADProgramEnum
    {
        /// <summary>
        /// Revit
        /// </summary>
        Revit = 1,
        /// <summary>
        /// Archicad
        /// </summary>
        ArchiCAD = 2,
        /// <summary>
        /// Navisworks
        /// </summary>
        Navisworks = 3,
        /// <summary>
        /// Tekla
        /// </summary>
        Tekla = 4,
    }
}
