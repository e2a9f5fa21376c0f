/*
 * Enumerations shared across the program for capture and resource kinds, dialog icons and buttons,
 * rotation pivots, CAD hosts and export error codes.
 */
using System.Runtime.Serialization;

/// <summary>
/// An uninitialized field defaults to 0, which is Invalid rather than Unknown.
/// </summary>
public enum CaptureKind : int
{
    Unknown = -1,
    Invalid = 0,
    PointCloud = 1,
    Image360 = 2,
    Image2D = 3,
}

public enum ResourceKind : int
{
    None = 0,
    View = 1,
    Drawing = 2,
    Model = 3,
    IFC = 4,
}

/// <summary>
/// Several names share one value, so turning a value back into text yields just one of those names.
/// </summary>
public enum MessageIcon : int
{
    None = 0,
    Error = 16,
    Hand = 16,
    Stop = 16,
    Question = 32,
    Exclamation = 48,
    Warning = 48,
    Asterisk = 64,
    Information = 64,
}

internal enum RotationPivot : int
{
    Origin = 0,
    Center = 1,
    CenterIfNeeded = 2,
    OriginNoTranslate = 3,
}

/// <summary>
/// No member is zero, so a default value matches no name.
/// </summary>
internal enum CadSoftware : int
{
    Revit = 1,
    ArchiCAD = 2,
    Navisworks = 3,
    Tekla = 4,
}

// BuildRole: declared in 001_Garmeza/src/BuildRole.cs (same values)

internal enum ExportErrorCode : int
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

public enum DialogButtons : int
{
    OK = 0,
    OKCancel = 1,
    YesNoCancel = 3,
    YesNo = 4,
}

// PluginFeature: declared in 001_Garmeza/src/Core/Models/PluginFeature.cs (same values)
