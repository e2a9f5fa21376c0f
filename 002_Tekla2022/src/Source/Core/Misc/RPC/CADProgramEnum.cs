/*
 * Enumerations of application, asset, box level, module and CAD program codes. Four of the five
 * start at 1, so a zero default of those types matches no named member.
 */
namespace Calbedex.Plugins.Core.RPC;

public enum ApplicationTypeEnum
{
    Unknown = 0,
    CalbedexQA = 1,
    CalbedexBV = 2,
    CalbedexFM = 3,
    CalbedexBP = 4,
    CalbedexFreeBIM = 5,

    /// <summary>
    /// Stands apart from the consecutive values 0 to 5.
    /// </summary>
    PureBIM = 666,
}

public enum AssetTypeEnum
{
    Document = 1,
    Drawing = 2,
    Model = 3,
    Building = 4,
    Area = 5,
}

public enum BoxLevelEnum
{
    None = 1,
    Linked = 2,
    Light = 3,
    Standard = 4,
    Pro = 5,
}

public enum CADModulesEnum
{
    /// <summary>
    /// Only this value is set and the rest count up, so Upload is 2 and ModelValidation is 5.
    /// Reordering the members changes their numbers.
    /// </summary>
    Comments = 1,
    Upload,
    ClashDetection,
    ModelSelection,
    ModelValidation,
}

public enum CADProgramEnum
{
    Revit = 1,
    ArchiCAD = 2,
    Navisworks = 3,
    Tekla = 4,
}
