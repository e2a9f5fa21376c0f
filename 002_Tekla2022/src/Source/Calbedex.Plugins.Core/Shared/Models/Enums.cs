/*
 * Enums for drawing kinds, property types, BIM software, image fitting, anchoring, alert icons and
 * error codes; most use explicit, non-contiguous values.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

public enum DrawingKind
{
    Drawing = 0,
    FloorPlan = 1,
    CeilingPlan = 2,
    EngineeringPlan = 3,
    AreaPlan = 4,
    Elevation = 5,
    /// <summary>
    /// Values jump from 5 to 20, so casting 6 gives a legal but unnamed DrawingKind.
    /// </summary>
    Section = 20,
    Detail = 21,
    Sheet = 30,
    Document = 40,
}

// BuildRole: the same enum is built from 001_Garmeza/src/BuildRole.cs.

public enum PropertyType
{
    Unknown = 0,
    Text = 1,
    Date = 2,
    List = 3,
    Folder = 4,
}

internal enum BimSoftware
{
    /// <summary>
    /// Numbering starts at 1, so default(BimSoftware) is 0 and matches no member.
    /// </summary>
    Revit = 1,
    ArchiCAD = 2,
    Navisworks = 3,
    Tekla = 4,
}

internal enum ImageFitMode
{
    Letterbox = 0,
    Fill = 1,
    Fixed = 2,
}

internal enum AnchorMode
{
    Origin = 0,
    Center = 1,
    CenterIfNeeded = 2,
    OriginNoTranslate = 3,
}

public enum AlertIcon
{
    None = 0,
    /// <summary>
    /// Error, Hand and Stop all equal 16, so ToString on 16 may give any one of these names.
    /// </summary>
    Error = 16,
    Hand = 16,
    Stop = 16,
    Question = 32,
    Exclamation = 48,
    Warning = 48,
    Asterisk = 64,
    Information = 64,
}

internal enum ErrorCode
{
    FaultyOrNoTextureMesh = -101,
    OutOfMemoryException = -102,
    Timeout = -124,
    MissingDll = -1073741515,
    ExportAborted = -1073740791,
    PasswordProtection = 401,
    AesDescription = 4221,
    AccessViolation = -1073741819,
}
