/// <summary>
/// Int-backed enums with explicit member values, so each number stays fixed even if members are
/// reordered or added.
/// </summary>
internal enum DeclarationKind : int
{
    Class = 0,
    Enum = 1,
}

public enum ExportType : int
{
    RoomExport = 1,
}

public enum DocumentViewType : int
{
    Drawing = 0,
    FloorPlan = 1,
    CeilingPlan = 2,
    EngineeringPlan = 3,
    AreaPlan = 4,
    Elevation = 5,
    /// <summary>
    /// Numbering jumps from 5 to 20 here, and later to 30 and 40, so the values are not contiguous.
    /// </summary>
    Section = 20,
    Detail = 21,
    Sheet = 30,
    Document = 40,
}

internal enum CredentialKind : int
{
    NordeBexAuth = 1,
    ServiceToken = 2,
}

public enum FieldKind : int
{
    Unknown = 0,
    Text = 1,
    Date = 2,
    List = 3,
    Folder = 4,
}

internal enum ScalingMode : int
{
    Letterbox = 0,
    Fill = 1,
    Fixed = 2,
}
