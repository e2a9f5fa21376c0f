using System.Collections.Generic;

/// <summary>
/// The state of a running export as the export status window shows it (ExportStatusWindow.SetStatus):
/// the export's status, the steps reached so far (the last one is the running or failed one) and the
/// error message of a failed step. Global namespace, as ExportViewModel. The 010 copy of the window
/// (ExportWizard.ExportProgressWindow) reads the same values as State, Steps and Message.
/// </summary>
public sealed class ExportProgress
{
    public LorvazaExportStatus Status { get; set; }

    public List<ExportTaskType> Tasks { get; set; } = new List<ExportTaskType>();

    public string ErrorMessage { get; set; }

    public LorvazaExportStatus State { get => Status; set => Status = value; }

    public List<ExportTaskType> Steps { get => Tasks; set => Tasks = value; }

    public string Message { get => ErrorMessage; set => ErrorMessage = value; }
}

/// <summary>
/// The status of an export: done, or held in validation (the window then lets the user leave);
/// FINISHED and FAILING are the same two states under the names of the 010 window.
/// </summary>
public enum LorvazaExportStatus
{
    VALIDATING,
    COMPLETED,
    FINISHED = COMPLETED,
    FAILING = VALIDATING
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
