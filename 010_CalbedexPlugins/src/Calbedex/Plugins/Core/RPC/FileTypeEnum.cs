namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// The file type of a building model's main upload, as the Calbedex web service sends it
    /// (the same values as the CAD service's FileTypeEnum).
    /// </summary>
    public enum FileTypeEnum : int
    {
        Revit = 1,
        DWG = 2,
        Image = 3,
        IFC = 4,
        Paper = 5,
        ArchiCAD = 6,
        Navisworks = 7,
        Tekla = 8,
        PropertyAddon = 9,
        LandXML = 10,
        CalbedexBIM = 11,
    }
}
