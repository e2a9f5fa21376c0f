// The enums of the older SourceCode/Models/PririLorData.cs (which stays out of the build: its classes are older copies of Models/PririLor/*).
namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor;

public enum FieldLevel
{
    FieldLegacy = -1,
    None,
    FieldBasic,
    FieldStandard,
    FieldPro
}

public enum BoxLevel
{
    None = 1,
    Linked = 2,
    Light = 3,
    Standard = 4,
    Pro = 5
}

public enum CadModule
{
    Comments = 1,
    Upload = 2,
    ClashDetection = 3,
    ModelSelection = 4,
    ModelValidation = 5,
    Collab = 6
}

public enum ViewState
{
    Undefined,
    VS2D,
    VS2D3D,
    VS3D,
    VS3D3D,
    VS2DImage360,
    VSMap,
    VSMapImage360
}

public enum CameraProjectionType
{
    None = 0,
    Perspective = 1,
    Orthographic = 2
}

public enum LocationImageType
{
    Location3D = 0,
    Location2DNear = 1,
    Location2DOverview = 2
}
