using System.Collections.Generic;

/// <summary>
/// The state of a running export as the export status window shows it (ExportStatusWindow.SetStatus):
/// the export's status, the steps reached so far (the last one is the running or failed one) and the
/// error message of a failed step. Global namespace, as ExportViewModel.
/// </summary>
public sealed class ExportProgress
{
    public LorvazaExportStatus Status { get; set; }

    public List<ExportTaskType> Tasks { get; set; } = new List<ExportTaskType>();

    public string ErrorMessage { get; set; }
}

/// <summary>
/// The status of an export: done, or held in validation (the window then lets the user leave).
/// </summary>
public enum LorvazaExportStatus
{
    VALIDATING,
    COMPLETED
}

/// <summary>The steps of an export, in the order the status window names them.</summary>
public enum ExportTaskType
{
    PROPERTIES,
    EXPORTSHEETS,
    EXPORT3D,
    VALIDATION_COMPLEXITY,
    UPLOADING,
    PACKAGING,
    BOXUPLOADING,
    APPLYING_LEVELS,
    VALIDATING,
    COMPLETE
}
