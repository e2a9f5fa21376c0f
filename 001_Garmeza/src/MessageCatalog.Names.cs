using System;

// The messages that the code names and that the first part of MessageCatalog holds only under numbered names
// (Message001...): texts written from each name and from where it is shown. Where the obfuscator
// left only a scrambled name, name and text come from the calls (a disk space query, an upload status, a button label, ...).
public sealed partial class MessageCatalog
{
    public static readonly MessageCatalog Instance = new MessageCatalog();

    public static readonly FormattedMessage ExportFailed = "Export failed";
    public static readonly FormattedMessage ContactSupport = "Please contact Calbedex support if the problem persists.";
    public static readonly FormattedMessage OkButton = "OK";
    public static readonly FormattedMessage ContactSupportIfPersists = "Please contact Calbedex support if the problem persists.";
    public static readonly FormattedMessage SelectedObjectsCannotBeUploaded = "The selected objects cannot be uploaded.";
    public static readonly FormattedMessage InvalidData = "Invalid data";
    public static readonly FormattedMessage ValidationFailedText = "Validation failed";
    public static readonly FormattedMessage ValidationFailed = "Validation failed";
    public static readonly FormattedMessage ServerError = "The Calbedex server reported an error.";
    public static readonly FormattedMessage RequestCanceled = "The request was cancelled.";
    public static readonly FormattedMessage ErrorTitle = "Error";
    public static readonly FormattedMessage Warning = "Warning";
    public static readonly FormattedMessage UploadFailed = "Upload failed";
    public static readonly FormattedMessage FolderAlreadyLinked = "Folder already linked";
    public static readonly FormattedMessage Error = "Error";
    public static readonly FormattedMessage CancelButton = "Cancel";
    public static readonly FormattedMessage ContinueButton = "Continue";
    public static readonly FormattedMessage PropertyNotSaved = "The property could not be saved.";
    public static readonly FormattedMessage FileValidationFailed = "The validation of the file failed.";
    public static readonly FormattedMessage LevelMapping = "Level mapping";
    public static readonly FormattedMessage ObjectsAlreadyUploaded = "Objects already uploaded";
    public static readonly FormattedMessage DismissButton = "Cancel";
    public static readonly FormattedMessage NewLevel = "New level";
    public static readonly FormattedMessage InternalError = "Internal error";
    public static readonly FormattedMessage ExportTitle = "Export";
    public static readonly FormattedMessage ExistingLevel = "Existing level";
    public static readonly FormattedMessage DownloadPrompt = "Do you want to download it now?";
    public static readonly FormattedMessage ConnectionFailed = "Connection failed";
    public static readonly FormattedMessage UploadAgainQuestion = "Some of the selected objects have already been uploaded. Do you want to upload them again?";
    public static readonly FormattedMessage RestartAfterUpdate = "The plugin has been updated. Please restart Tekla Structures.";
    public static readonly FormattedMessage Processing = "Processing...";
    public static readonly FormattedMessage Uploading = "Uploading...";
    public static readonly FormattedMessage NoticeTitle = "Notice";
    public static readonly FormattedMessage ExportProgressUpdated = "Export progress updated.";
    public static readonly FormattedMessage ExportStatusUpdated = "Export status updated.";
    public static readonly FormattedMessage ExportInProgress = "Export in progress.";
    public static readonly FormattedMessage ExportStarted = "Export started.";
    public static readonly FormattedMessage PropertiesCannotBeChanged = "These properties cannot be changed:";
    public static readonly FormattedMessage TooManyItems = "Too many items.";
    public static readonly FormattedMessage CalbedexConnectionFailed = "The connection to Calbedex failed.";
    public static readonly FormattedMessage PropertiesChangeQuestion = "The following properties will be changed. Do you want to continue?";
    public static readonly FormattedMessage SavingPropertiesFailed = "Saving the properties failed.";
    public static readonly FormattedMessage DocumentStillProcessing = "The document is still being processed.";
    public static readonly FormattedMessage LowDiskSpaceQuestion = "There is little free space left on the disk. The export may fail. Do you want to continue?";
    public static readonly FormattedMessage LowDiskSpace = "Low disk space";
    public static readonly FormattedMessage UploadFailedMessage = "The upload failed.";
    public static readonly FormattedMessage LoadingModelProgress = "Loading the model...";
    public static readonly FormattedMessage UploadAgainButton = "Upload again";
    public static readonly FormattedMessage CancelReuploadButton = "Cancel";
    public static readonly FormattedMessage DrawingNumberOption = "Drawing number";
    public static readonly FormattedMessage DrawingTitleOption = "Title";
    public static readonly FormattedMessage OkButtonText = "OK";
    public static readonly FormattedMessage ExportSettingsMissing = "The export settings are missing.";
    public static readonly FormattedMessage ExportNotCompleted = "The export could not be completed.";
    public static readonly FormattedMessage VisaNameTitle = "Visa name";
    public static readonly FormattedMessage VisaNameDescription = "Visa name description";
    public static readonly FormattedMessage VisaAttributeTitle = "Visa attribute";
    public static readonly FormattedMessage VisaAttributeDescription = "Visa attribute description";
    public static readonly FormattedMessage VersionCheckFailed = "Version check failed";
    public static readonly FormattedMessage Validation_Generic_FileAssetType_None = "The file has no asset type.";
    public static readonly FormattedMessage Validation_Generic_EmptyIfcConfig = "No IFC configuration is selected for the file.";
    public static readonly FormattedMessage Validation_Generic_EmptyFileName = "The file has no name.";
    public static readonly FormattedMessage ValidationTitle = "Validation";
    public static readonly FormattedMessage UploadInProgress = "An upload is already in progress.";
    public static readonly FormattedMessage UploadDate = "Upload date";
    public static readonly FormattedMessage UpdateCaption = "Update";
    public static readonly FormattedMessage UpdateAvailable = "Update available";
    public static readonly FormattedMessage UnsupportedCaption = "Unsupported";
    public static readonly FormattedMessage UnknownError = "Unknown error";
    public static readonly FormattedMessage Unknown = "Unknown";
    public static readonly FormattedMessage UnexpectedError = "Unexpected error";
    public static readonly FormattedMessage UPLOAD_DIALOG_IMPORT_RESTRICTION_NO_MATCHING_BASEPOINT_WARNING_BODY = "The model has no base point that matches the project's base point. Check the base point before you upload.";
    public static readonly FormattedMessage UPLOAD_DIALOG_IMPORT_RESTRICTION_NO_MATCHING_BASEPOINT_WARNING = "No matching base point";
    public static readonly FormattedMessage TooManyObjectsWarning = "The view contains too many objects.";
    public static readonly FormattedMessage TandemVersion = "Tandem version";
    public static readonly FormattedMessage SubDisciplineName = "Sub discipline";
    public static readonly FormattedMessage SubDisciplineDescription = "Sub discipline description";
    public static readonly FormattedMessage Starting = "Starting...";
    public static readonly FormattedMessage RoomsSelection = "Rooms selection";
    public static readonly FormattedMessage ReadOnlyViewText = "This view is read only.";
    public static readonly FormattedMessage PropertyOutdated = "Property outdated";
    public static readonly FormattedMessage PropertyNameText = "Property name text";
    public static readonly FormattedMessage ProcessFailedMessage = "Process failed message";
    public static readonly FormattedMessage ProcessFailedCaption = "Process failed";
    public static readonly FormattedMessage PreparingUpload = "Preparing the upload...";
    public static readonly FormattedMessage OwnCheckFailed = "Own check failed";
    public static readonly FormattedMessage OutsideBoundsQuestion = "Some objects are outside the project bounds. Do you want to continue?";
    public static readonly FormattedMessage NumberOfRooms = "Number of rooms";
    public static readonly FormattedMessage NoneSelected = "None selected";
    public static readonly FormattedMessage NoWritePermission = "No write permission";
    public static readonly FormattedMessage NoObjectsInView = "No objects in view";
    public static readonly FormattedMessage NoObjectsFound = "No objects found";
    public static readonly FormattedMessage NoGroupsFound = "No groups found";
    public static readonly FormattedMessage NoFoldersAvailable = "No folders available";
    public static readonly FormattedMessage NoFilesSelected = "No files selected";
    public static readonly FormattedMessage ModelPropertyName = "Model property";
    public static readonly FormattedMessage ModelPropertyDescription = "Model property description";
    public static readonly FormattedMessage ModelInfo = "Model information";
    public static readonly FormattedMessage ModelFileNameMissing = "Model file name missing";
    public static readonly FormattedMessage MissingButtonsTitle = "Missing buttons";
    public static readonly FormattedMessage MissingButtonsMessage = "Missing buttons message";
    public static readonly FormattedMessage MessageDetails = "Message details";
    public static readonly FormattedMessage MaxFileSize = "The file is larger than the maximum file size.";
    public static readonly FormattedMessage LoginRequired = "Login required";
    public static readonly FormattedMessage LoadingProject = "Loading the project...";
    public static readonly FormattedMessage LoadingModel = "Loading the model...";
    public static readonly FormattedMessage LastUpload = "Last upload";
    public static readonly FormattedMessage IssueName = "Issue";
    public static readonly FormattedMessage InvalidSelectionText = "Invalid selection text";
    public static readonly FormattedMessage InvalidLicenseStatusDetails = "Invalid license status details";
    public static readonly FormattedMessage InvalidLicenseStatus = "Invalid license status";
    public static readonly FormattedMessage Initializing = "Initializing...";
    public static readonly FormattedMessage ImportButtonLabel = "Import";
    public static readonly FormattedMessage IfcConfigurationName = "Ifc configuration";
    public static readonly FormattedMessage IfcConfigurationDescription = "Ifc configuration description";
    public static readonly FormattedMessage HiddenViewTag = "(hidden)";
    public static readonly FormattedMessage GENERAL_YES = "Yes";
    public static readonly FormattedMessage GENERAL_NO = "No";
    public static readonly FormattedMessage FolderPropertyName = "Folder property";
    public static readonly FormattedMessage FolderPropertyDescription = "Folder property description";
    public static readonly FormattedMessage FileSizeSuffix = "MB";
    public static readonly FormattedMessage FileName = "File name";
    public static readonly FormattedMessage Exporting = "Exporting...";
    public static readonly FormattedMessage ExportErrorTitle = "Export error";
    public static readonly FormattedMessage ExportError = "Export error";
    public static readonly FormattedMessage ExportCancelled = "Export cancelled";
    public static readonly FormattedMessage ErrorCaption = "Error";
    public static readonly FormattedMessage DrawingNotUpToDate = "Drawing not up to date";
    public static readonly FormattedMessage DrawingData = "Drawing data";
    public static readonly FormattedMessage DisciplineDescription = "Discipline description";
    public static readonly FormattedMessage DefaultEntryText = "- Select -";
    public static readonly FormattedMessage Default = "Default";
    public static readonly FormattedMessage CustomPropertyDescription = "Custom property description";
    public static readonly FormattedMessage ContinueExportLabel = "Continue export";
    public static readonly FormattedMessage Continue = "Continue";
    public static readonly FormattedMessage ConnectionTimeout = "The connection to Calbedex timed out.";
    public static readonly FormattedMessage ChangedDuringUpload = "The model was changed during the upload.";
    public static readonly FormattedMessage CancelExportLabel = "Cancel export";
    public static readonly FormattedMessage CadInfoFileName = "CAD information file name";
    public static readonly FormattedMessage BoxVersionName = "Box version";
    public static readonly FormattedMessage BlockedTitle = "Blocked";
    public static readonly FormattedMessage BlockedMessage = "Blocked message";
    public static readonly FormattedMessage BatchSizeExceeded = "Too many files are selected at once.";
    public static readonly FormattedMessage AuthenticationFailed = "Authentication failed";
    public static readonly FormattedMessage Alert = "Alert";
    public static readonly FormattedMessage ActiveViewPropertyName = "Active view property";
    public static readonly FormattedMessage ActiveViewPropertyDescription = "Active view property description";
    public static readonly FormattedMessage ActionFailedTitle = "Action failed";
    public static readonly FormattedMessage ActionFailedMessage = "Action failed message";

    public string ZSCalbedex_Reset_3d_settings()
    {
        return "Reset 3D settings";
    }

    public string GetDiagnosticMessage()
    {
        return "Calbedex plugin " + Environment.Version + " on " + Environment.OSVersion;
    }

    public sealed partial class FormattedMessage
    {
        public string GetText() => ToPlainText();

        public string Translate() => ToPlainText();

        public string ToLabel() => ToPlainText();

        public string GetButtonText() => ToPlainText();

        public string ToDotFormat() => ToPlainText();

        public string ToDisplayText() => ToPlainText();

        public string ToCaption() => ToPlainText();

        /// <summary> The message's own text before formatting: what tells two messages apart. </summary>
        public string GetIdentifier() => text;
    }
}
