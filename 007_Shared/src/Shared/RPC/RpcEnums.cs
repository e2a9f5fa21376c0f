using System.Reflection;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>The kind of a file that the upload sends (what the Box metadata is required for).</summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum AssetType
    {
        Unknown = 0,
        View = 1,
        Drawing = 2,
        Model = 3,
        IFC = 4,
        DynamicBox = 5,
        CalbedexModelDrawing = 6,
        Model3D = 7,
        PointCloudModel = 8
    }

    /// <summary>The role of a level (storey) of a building, as the BIM service sends it.</summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum LevelUserTypeEnum
    {
        Invalid = 0,
        Unknown = 1,
        Normal = 2,
        InsertedStorey = 3,
        TopStorey = 4,
        Mezzanin = 5,
        CrawlSpace = 6,
        Parterre = 7
    }

    /// <summary>The kind of a drawing, as the BIM service sends it (values as in the generated CAD clients).</summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum DrawingTypeEnum
    {
        Drawing = 0,
        FloorPlan = 1,
        CeilingPlan = 2,
        EngineeringPlan = 3,
        AreaPlan = 4,
        Elevation = 5,
        Section = 20,
        Detail = 21,
        Sheet = 30,
        Document = 40
    }
}
