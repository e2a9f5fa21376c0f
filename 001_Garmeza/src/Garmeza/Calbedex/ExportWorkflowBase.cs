/*
 * Runs an upload export in steps: Start checks the plugin, the session, the pipeline and
 * TryPrepare, then hooks OnExportRequested to the plugin's completion event and refreshes files.
 * Each request passes a busy flag and TryAuthorize, then RunExport asks about disk space and
 * re-uploads, builds the document, fills its drawing lookups and runs the pipeline. While the
 * pipeline runs, its status and message events go straight to the plugin. The final result,
 * including one built from a caught exception, is always sent back before the busy flag clears.
 * Notifier, MessageBoxOptions and ProgressArgs are small carriers for notices, dialog settings and
 * pipeline messages.
 */
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public abstract partial class ExportWorkflowBase<T0> where T0 : PluginDocument
{
    /// <summary>
    /// Shared by all requests; the status and message listeners are attached to it only while
    /// RunExport executes the pipeline.
    /// </summary>
    private readonly ExportPipeline<T0> exportPipeline;
    private readonly UploadPluginBase uploadPlugin;
    /// <summary>
    /// Blocks a second request while one is running; it becomes true only when TryAuthorize
    /// succeeds.
    /// </summary>
    private bool isExporting = false;

    /// <summary>
    /// Runs last in ValidateState, after the plugin, authentication and pipeline checks pass; false
    /// stops Start and its error is logged.
    /// </summary>
    protected abstract bool TryPrepare(out string error);

    protected ExportWorkflowBase(UploadPluginBase commandExecutorHandler, ExportPipeline<T0> performer)
    {
        uploadPlugin = commandExecutorHandler;
        exportPipeline = performer;
    }

    /// <summary>
    /// Method used to initialize and start the uploading service.
    /// </summary>
    public void Start()
    {
        // On failure nothing is subscribed, so no export request is ever handled.
        if (ValidateState(out string error) == false)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337329859) + error + ResourceStrings.LookupString(-337364304), null);
            return;
        }
        this.OnUnavailable();
        uploadPlugin.SubscribeCompleted(this.OnExportRequested);
        uploadPlugin.RefreshFiles();
    }

    private void OnExportRequested(object sender, EventArgs e)
    {
        if (isExporting == true)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337329900), null);
            return;
        }
        // A false result leaves the flag false, so a later request can try again.
        isExporting = TryAuthorize(out string error);

        if (isExporting == false)
        {
            Logger.LogInfo(ResourceStrings.LookupString(-337329817) + error + ResourceStrings.LookupString(-337364304), null);
            return;
        }

        ExportResult uploadStatus = null;

        try
        {
            // Any exception from dialogs, document creation or the pipeline becomes a FAILED
            // result with the generic failure message, so the plugin still receives a result.
            uploadStatus = RunExport();
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337329735), ex);
            uploadStatus = ExportResult.CreateWithFileAndMessage(Calbedex.Plugins.Core.Upload.RPC.Models.ExportStatus.FAILED, MessageCatalog.UploadFailedMessage, false, string.Empty);
        }

        // The flag clears only after the result is sent, so requests arriving before then are
        // ignored.
        uploadPlugin.SendExportResult(uploadStatus);
        isExporting = false;
        LogStatus(uploadStatus);
    }

    /// <summary>
    /// Runs one export: asks about disk space and already uploaded items, builds the document from the selection
    /// and hands it to the pipeline while its status and messages go to the web page.
    /// </summary>
    private ExportResult RunExport()
    {
        // Short-circuit: the re-upload prompt appears only if the disk check passes; a refusal of
        // either returns status None with an empty message instead of FAILED.
        if (!HasEnoughDiskSpace() || !ConfirmSelectedItems())
        {
            return ExportResult.CreateWithFileAndMessage(ExportStatus.None, new MessageCatalog.FormattedMessage(string.Empty, Array.Empty<object>()), true, string.Empty);
        }

        T0 document = uploadPlugin.CreateAndPopulate<T0>(out MessageCatalog.FormattedMessage message);
        if (!document.IsEnabled())
        {
            // The message from CreateAndPopulate is used unless it is empty, in which case the
            // generic failure message takes its place.
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, message.IsEmpty() ? MessageCatalog.UploadFailedMessage : message, false, string.Empty);
        }

        ApplyDrawingMappings(document);
        // Listeners are removed in finally, so pipeline events reach the plugin only during this
        // call, even when Execute throws.
        SubscribeToPipeline();
        try
        {
            exportPipeline.OnBeforeItem(document);
            // Missing collections count as zero; for example, null Records and four discipline
            // entries give ScoreCalculator(0, 4).
            return exportPipeline.Execute(document, new ScoreCalculator(document.Records?.Count ?? 0, document.DisciplineSet?.Entries?.Count ?? 0));
        }
        finally
        {
            UnsubscribeFromPipeline();
        }
    }

    /// <summary>
    /// Builds two lookups and stores them on the discipline set: the primary one maps native file
    /// GUIDs to drawing external ids, the secondary one maps item summaries to hashes; it expects
    /// DisciplineSet and its Entries to be present.
    /// </summary>
    private void ApplyDrawingMappings(T0 metadataContainer)
    {
        var downloadedFileGuiIds = new ResourceMaps();
        // Only drawing files with a non-blank BuildingModelExternalId are kept; a repeated
        // NativeFileGuid makes ToDictionary throw, which ends as a FAILED result through the catch
        // in OnExportRequested.
        downloadedFileGuiIds.SetPrimaryMap(uploadPlugin.GetUploadState2().Files.Where(file => file.IsDrawing() && !string.IsNullOrWhiteSpace(file.BuildingModelExternalId)).ToDictionary(file => file.NativeFileGuid, file => file.DrawingExternalId));
        downloadedFileGuiIds.SetSecondaryMap(new Dictionary<string, string>());

        foreach (var metadataContainerUpload in metadataContainer.DisciplineSet.Entries)
        {
            // The indexer lets document entries override upload-state values for the same GUID and
            // add GUIDs not yet present.
            downloadedFileGuiIds.GetPrimaryMap()[metadataContainerUpload.GetNativeGuid()] = metadataContainerUpload.DrawingExternalId;
        }

        // A document qualifies only when its Guid is already a primary key, so the primary lookup
        // in the inner loop cannot miss.
        var linkedModels = uploadPlugin.GetUploadState().GetDocuments().Where(source => downloadedFileGuiIds.GetPrimaryMap().ContainsKey(source.Guid) && source.GetItems() != null).ToList();

        foreach (var drawingReferenceModel in linkedModels)
        {
            foreach (var drawing in drawingReferenceModel.GetItems())
            {
                if (drawing.Summary != null)
                {
                    downloadedFileGuiIds.GetSecondaryMap()[drawing.Summary] = HashHelper2.ComputeHash(downloadedFileGuiIds.GetPrimaryMap()[drawingReferenceModel.Guid], drawing.Guid);
                }
            }
        }

        metadataContainer.DisciplineSet.SetOptions(downloadedFileGuiIds);
    }

    /// <summary>
    /// Called by Start after validation passes and before subscribing; the base version only logs.
    /// </summary>
    protected virtual void OnUnavailable()
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337330141), null);
    }

    /// <summary>
    /// The base version always succeeds: it pushes a PROCESSING status with LineNumber 0 to the
    /// plugin through OnPipelineStatus before any pipeline listener exists, and it sets error even
    /// on success.
    /// </summary>
    protected virtual bool TryAuthorize(out string error)
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337330049), null);
        ValidationEventArgs args = new ValidationEventArgs(ExportResult.CreateWithOptions(ExportStatus.PROCESSING, new ItemLocation
        {
            Message = MessageCatalog.Processing,
            LineNumber = 0
        }), string.Empty, string.Empty);
        this.OnPipelineStatus(this, args);

        error = ResourceStrings.LookupString(-337330084);
        return true;
    }

    protected virtual void LogStatus(ExportResult jobStatuses)
    {
        Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337330094), jobStatuses?.Status), null);
    }

    /// <summary>
    /// A null result or file is tolerated; a missing file logs an empty string.
    /// </summary>
    protected virtual void LogResult(ExportResult jobStatuses)
    {
        Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337330008), jobStatuses?.Status, jobStatuses?.File?.ToPlainText() ?? string.Empty), null);
    }

    private bool HasEnoughDiskSpace()
    {
        // The threshold is 3 GB in bytes; a free-space value of -1 or lower skips the prompt, so
        // an unknown size never blocks. Example: 2 GB free shows the dialog, and Cancel returns
        // false.
        double minDiskSpaceOffset = UnitConversion.GigaBytesToBytes(3d);
        var diskSpaceLeft = SystemHelpers.GetFreeDiskSpace();
        if (diskSpaceLeft > -1 && diskSpaceLeft < minDiskSpaceOffset)
        {
            var showWarningAnswer = MessageBoxHelper.QueryMessage(
                ResourceStrings.LookupString(-337364232),
                MessageCatalog.LowDiskSpace.ToPlainText(),
                MessageCatalog.LowDiskSpaceQuestion.ToPlainText(),
                MessageCatalog.ContinueButton.ToCaption(),
                MessageCatalog.CancelButton.ToCaption());

            // A dialog closed without an answer continues here, while ConfirmSelectedItems treats
            // the same case as a cancel.
            if (showWarningAnswer.HasValue && showWarningAnswer.Value == ButtonResult.Cancel)
            {
                return false;
            }
        }

        return true;
    }

    private bool ConfirmSelectedItems()
    {
        var selectedItems = uploadPlugin.GetUploadState2().Selection;
        var selectedItemsIds = selectedItems.Select(item => item.NativeFileGuid).ToList() ?? new List<string>();

        // Prompts only when the internal database holds any selected native GUID; only an explicit
        // answer other than Cancel proceeds.
        if (uploadPlugin.GetUploadState2().GetInternalDb().ContainsAny(selectedItemsIds))
        {
            var showWarningAnswer = MessageBoxHelper.QueryMessage(
                ResourceStrings.LookupString(-337364232),
                MessageCatalog.ObjectsAlreadyUploaded.ToPlainText(),
                MessageCatalog.UploadAgainQuestion.ToPlainText(),
                MessageCatalog.UploadAgainButton.ToCaption(),
                MessageCatalog.CancelReuploadButton.ToCaption());

            if (!showWarningAnswer.HasValue || showWarningAnswer.Value == ButtonResult.Cancel)
            {
                return false;
            }
        }

        return true;
    }

    private void SubscribeToPipeline()
    {
        exportPipeline.AddStatusListener(OnPipelineStatus);
        exportPipeline.AddMessageListener(OnPipelineMessage);
    }

    private void UnsubscribeFromPipeline()
    {
        exportPipeline.RemoveStatusListener(OnPipelineStatus);
        exportPipeline.RemoveMessageListener(OnPipelineMessage);
    }

    private void OnPipelineMessage(object sender, ProgressArgs e)
    {
        if (uploadPlugin == null)
        {
            return;
        }

        uploadPlugin.AddWarningMessage(e.Name, e.Kind.ToPlainText(), e.Detail);
    }

    private void OnPipelineStatus(object sender, EventArgs e)
    {
        if (uploadPlugin == null)
        {
            return;
        }

        // Expects ValidationEventArgs; any other EventArgs type throws InvalidCastException.
        var uploadStatus = ((ValidationEventArgs)e).GetContext();
        uploadPlugin.SendExportResult(uploadStatus);
    }

    /// <summary>
    /// Checks run in a fixed order, and the first failure supplies the error text.
    /// </summary>
    private bool ValidateState(out string error)
    {
        if (uploadPlugin == null)
        {
            error = ResourceStrings.LookupString(-337329937);
            return false;
        }

        // A null session view counts as unauthenticated because null != true.
        if (uploadPlugin.GetSessionView()?.IsAuthenticated() != true)
        {
            error = ResourceStrings.LookupString(-337329957);
            return false;
        }

        if (exportPipeline == null)
        {
            error = ResourceStrings.LookupString(-337329358);
            return false;
        }

        return TryPrepare(out error);
    }
}

/// <summary>
/// Wraps a callback that takes text, kind and fade time; every preset method sends a fixed catalog
/// message with fade time 10000, and ShowKind lets the caller choose the kind.
/// </summary>
public sealed class Notifier
{
    private readonly Action<string, NoticeKind, int> statusCallback;

    public Notifier(Action<string, NoticeKind, int> statusCallback)
    {
        this.statusCallback = statusCallback;
    }

    public void Show(string text, NoticeKind type, int fadeTime)
    {
        statusCallback(text, type, fadeTime);
    }

    public void ShowInfo()
    {
        statusCallback(MessageCatalog.ExportStarted.ToPlainText(), NoticeKind.info, 10000);
    }

    public void ShowInfoAlt()
    {
        statusCallback(MessageCatalog.ExportInProgress.ToPlainText(), NoticeKind.info, 10000);
    }

    public void ShowKind(NoticeKind type)
    {
        statusCallback(MessageCatalog.SelectedObjectsCannotBeUploaded.ToPlainText(), type, 10000);
    }

    public void ShowStatusInfo()
    {
        statusCallback(MessageCatalog.ExportStatusUpdated.ToPlainText(), NoticeKind.info, 10000);
    }

    public void ShowProgressInfo()
    {
        statusCallback(MessageCatalog.ExportProgressUpdated.ToPlainText(), NoticeKind.info, 10000);
    }

    public enum NoticeKind
    {
        info,
        success,
        warning,
        danger,
        upgrade,
        primary,
    }
}

/// <summary>
/// A mutable struct describing a message box. The static constructor builds two presets that share
/// a title and an empty caption and differ in message and icon. Assigning a preset to a variable
/// copies it, so setters on the copy leave the preset alone, while setters called on the static
/// field itself change it for every reader.
/// </summary>
public struct MessageBoxOptions
{
    public static MessageBoxOptions PrimaryBox;

    public static MessageBoxOptions SecondaryBox;

    private string title;

    /// <summary>
    /// Null means no size is set; the presets leave width, height, callback and buttons at their
    /// defaults.
    /// </summary>
    private int? width;

    private int? height;

    private string message;

    private string caption;

    private MessageBoxIcon icon;

    private Action callback;

    private MessageBoxButtonSpec[] buttons;

    static MessageBoxOptions()
    {
        PrimaryBox = new MessageBoxOptions();
        PrimaryBox.SetTitle(ResourceStrings.LookupString(-337364232));
        PrimaryBox.SetMessage(MessageCatalog.ExportNotCompleted.ToPlainText());
        PrimaryBox.SetCaption(string.Empty);
        PrimaryBox.SetIcon(MessageBoxIcon.Information);

        SecondaryBox = new MessageBoxOptions();
        SecondaryBox.SetTitle(ResourceStrings.LookupString(-337364232));
        SecondaryBox.SetMessage(MessageCatalog.ObjectsAlreadyUploaded.ToPlainText());
        SecondaryBox.SetCaption(string.Empty);
        SecondaryBox.SetIcon(MessageBoxIcon.Question);
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string title)
    {
        this.title = title;
    }

    public int? GetWidth()
    {
        return width;
    }

    public void SetWidth(int? width)
    {
        this.width = width;
    }

    public int? GetHeight()
    {
        return height;
    }

    public void SetHeight(int? height)
    {
        this.height = height;
    }

    public string GetMessage()
    {
        return message;
    }

    public void SetMessage(string okText)
    {
        message = okText;
    }

    public string GetCaption()
    {
        return caption;
    }

    public void SetCaption(string cancelText)
    {
        caption = cancelText;
    }

    public MessageBoxIcon GetIcon()
    {
        return icon;
    }

    public void SetIcon(MessageBoxIcon messageBoxType)
    {
        icon = messageBoxType;
    }

    public Action GetCallback()
    {
        return callback;
    }

    public void SetCallback(Action onCancelCommand)
    {
        callback = onCancelCommand;
    }

    public MessageBoxButtonSpec[] GetButtons()
    {
        return buttons;
    }

    public void SetButtons(MessageBoxButtonSpec[] messageBoxButtons)
    {
        buttons = messageBoxButtons;
    }
}

/// <summary>
/// Carries a pipeline message; OnPipelineMessage passes Name, Kind as plain text and Detail to
/// AddWarningMessage.
/// </summary>
public sealed class ProgressArgs
{
    public MessageCatalog.IMessage Kind;

    public string Name;

    public string Detail;

    public static ProgressArgs Create(MessageCatalog.IMessage message, string myEvent, string data)
    {
        return new ProgressArgs
        {
            Kind = message,
            Name = myEvent,
            Detail = data,
        };
    }
}
