/*
 * XML-serializable models for the PririLor upload format: model metadata, object state, per-file
 * data with model or drawing details, and validation results, each registered with an ApiClassType
 * name. PririLorData and PririLorFile both serialize with a Data root, while BoxUploadDataOld and
 * XmlFileData use FileData. The FileData lists are written inside a FileData wrapper element.
 * XmlSerializer writes the enums below by member name, so renaming a member changes the XML.
 */
#nullable disable
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor;

[XmlRoot("Data")]
[ApiClassType(Name = "PririLorData")]
public class PririLorData
{
    public XmlMetaData MetaData { get; set; }

    public XmlObjectData ObjectData { get; set; }

    public PririLorFile PririLorFile { get; set; }
}

/// <summary>
/// Holds only the file list. GetFiles and GetBoxFilesForHiddenUpload return a list of these without
/// any metadata.
/// </summary>
[XmlRoot("Data")]
[ApiClassType(Name = "PririLorFile")]
public class PririLorFile
{
    [XmlArray("FileData")] public List<XmlFileData> FileData { get; set; }
}

/// <summary>
/// Carries the same metadata, object data and file list as PririLorData, but flattened: the list
/// sits directly on the root rather than inside a PririLorFile.
/// </summary>
[XmlRoot("FileData")]
[ApiClassType(Name = "PririLorFileData")]
public class BoxUploadDataOld
{
    public XmlMetaData MetaData { get; set; }

    public XmlObjectData ObjectData { get; set; }

    [XmlArray("FileData")] public List<XmlFileData> FileData { get; set; }
}

[ApiClassType(Name = "PririLorMetaData")]
public class XmlMetaData
{
    public string ModelName { get; set; }

    public string ModeViewPointerXml { get; set; }

    public string ModeBimangoPickerXml { get; set; }

    public string ApplicationVersionNumber { get; set; }

    public string ApplicationVersionString { get; set; }

    public string AnalyticsSession { get; set; }

    public string AnalyticsFarm { get; set; }
}

[ApiClassType(Name = "PririLorObjectData")]
public class XmlObjectData
{
    public string ObjectProperties { get; set; }

    public ViewState ObjectViewState { get; set; }
}

[XmlRoot("FileData")]
[ApiClassType(Name = "PririLorFileData")]
public class XmlFileData
{
    /// <summary>
    /// FileId and RevisionId are unsigned, so negative ids cannot be represented.
    /// </summary>
    public int BuildingModelId { get; set; }

    public uint FileId { get; set; }

    public uint RevisionId { get; set; }

    public string FileType { get; set; }

    public string FilePath { get; set; }

    public string FileName { get; set; }

    public XmlFileProperties FileProperties { get; set; }

    public CadModelData ModelData { get; set; }

    public CadDrawingData DrawingData { get; set; }
}

[XmlRoot("FileProperties")]
[ApiClassType(Name = "PririLorFileProperties")]
public class XmlFileProperties
{
    /// <summary>
    /// The strings default to empty, so a new instance holds no null strings. XmlSerializer leaves
    /// null strings out, so these elements are written even when never set.
    /// </summary>
    public string Property { get; set; } = string.Empty;

    public string FileRevision { get; set; } = string.Empty;

    public string FilePath { get; set; } = string.Empty;

    public string FileName { get; set; } = string.Empty;

    public uint FileId { get; set; }

    public string FilePropertyNames { get; set; } = string.Empty;

    public string FilePropertyValues { get; set; } = string.Empty;

    public LocationImageType LocationImage { get; set; }

    public string FileHashCode { get; set; } = string.Empty;
}

[ApiClassType(Name = "PririLorModelData")]
public class CadModelData
{
    public int ModelIfcBuildingProductObjectId { get; set; }

    public CameraProjectionType CameraProjection { get; set; }

    public string ModelViewPointerXml { get; set; }

    public string ModelBimangoPickerXml { get; set; }

    public bool ContainsAddons { get; set; }

    public string ModelProgramType { get; set; }

    public string FileModifiedDate { get; set; }
}

[ApiClassType(Name = "PririLorDrawingData")]
public class CadDrawingData
{
    public uint SheetId { get; set; }

    public int DrawingDawgcDrawingObjectId { get; set; }

    public uint DrawingFloorNumber { get; set; }

    public int DrawingNudgeNumber { get; set; }

    public float DrawingOffsetX { get; set; }

    public float DrawingOffsetY { get; set; }

    public int DrawingAngle { get; set; }

    public float DrawingDrawingToMetreScale { get; set; }

    public float DrawingModelToMetreScale { get; set; }

    public string DrawingDrawingViewPointerXml { get; set; }

    public string DrawingDrawingBimangoPickerXml { get; set; }
}

[XmlRoot("Validation")]
[ApiClassType(Name = "PririLorValidation")]
public class ValidationResult
{
    /// <summary>
    /// Errors and warnings serialize as ErrorFiles/ErrorFile and WarningFiles/WarningFile, for
    /// example
    /// &lt;Validation&gt;&lt;ErrorFiles&gt;&lt;ErrorFile&gt;…&lt;/ErrorFile&gt;&lt;/ErrorFiles&gt;&lt;/Validation&gt;.
    /// </summary>
    [XmlArray("ErrorFiles")] [XmlArrayItem("ErrorFile")] public List<FileValidationResult> Errors { get; set; }

    [XmlArray("WarningFiles")]
    [XmlArrayItem("WarningFile")]
    public List<FileValidationResult> Warnings { get; set; }
}

[ApiClassType(Name = "PririLorFileValidationResult")]
public class FileValidationResult
{
    public uint FileId { get; set; }

    public string FileName { get; set; }

    /// <summary>
    /// SheetId is nullable, so a result need not refer to a sheet.
    /// </summary>
    public uint? SheetId { get; set; }

    public string Reason { get; set; }

    public string ErrorCode { get; set; }

    public string LocalCode { get; set; }
}

/// <summary>
/// FieldLegacy is -1 and the rest count on from it: None is 0, FieldBasic 1, FieldStandard 2 and
/// FieldPro 3.
/// </summary>
public enum FieldLevel
{
    FieldLegacy = -1,
    None,
    FieldBasic,
    FieldStandard,
    FieldPro
}

/// <summary>
/// Values run from 1 to 5, so None is 1 here, and a default BoxLevel of 0 matches no member.
/// </summary>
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

/// <summary>
/// Numbered implicitly from 0, so Undefined is the default and VSMapImage360 is 7.
/// </summary>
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

/// <summary>
/// Location3D is 0, so an unset LocationImage on XmlFileProperties reads as Location3D.
/// </summary>
public enum LocationImageType
{
    Location3D = 0,
    Location2DNear = 1,
    Location2DOverview = 2
}
