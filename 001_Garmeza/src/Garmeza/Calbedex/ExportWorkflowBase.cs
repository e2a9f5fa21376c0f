using static TalbeZa.Core.SharedCommands.MessageBoxCommands;
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public abstract partial class ExportWorkflowBase<T0> where T0 : PluginDocument
{
    private readonly ExportPipeline<T0> exportPipeline;
    private readonly UploadPluginBase uploadPlugin;
    private bool isExporting = false;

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
        if (ValidateState(out string error) == false)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337329859) + error + ResourceStrings.LookupString(-337364304), null);
            return;
        }
        this.OnUnavailable();
        uploadPlugin.SubscribeCompleted(this.OnExportRequested);
        uploadPlugin.__nbb6cbabc45ff6436b9c6c89f();
    }

    private void OnExportRequested(object sender, EventArgs e)
    {
        if (isExporting == true)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337329900), null);
            return;
        }
        isExporting = TryAuthorize(out string error);

        if (isExporting == false)
        {
            Logger.LogInfo(ResourceStrings.LookupString(-337329817) + error + ResourceStrings.LookupString(-337364304), null);
            return;
        }

        ExportResult uploadStatus = null;

        try
        {
            uploadStatus = pzz();
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337329735), ex);
            uploadStatus = ExportResult.CreateWithFileAndMessage(Calbedex.Plugins.Core.Upload.RPC.Models.ExportStatus.FAILED, MessageCatalog.irh, false, string.Empty);
        }

        uploadPlugin.SendExportResult(uploadStatus);
        isExporting = false;
        LogStatus(uploadStatus);
    }

    private void ApplyDrawingMappings(T0 metadataContainer)
    {
        var downloadedFileGuiIds = new ResourceMaps();
        downloadedFileGuiIds.SetPrimaryMap(uploadPlugin.GetUploadState2().dje_z8WXPWT9FR4WJYKA_ejd.Where(file => file.IsDrawing() && !string.IsNullOrWhiteSpace(file.BuildingModelExternalId)).ToDictionary(file => file.NativeFileGuid, file => file.DrawingExternalId));
        downloadedFileGuiIds.SetSecondaryMap(new Dictionary<string, string>());

        foreach (var metadataContainerUpload in metadataContainer.DisciplineSet.sxk)
        {
            downloadedFileGuiIds.GetPrimaryMap()[metadataContainerUpload.imh()] = metadataContainerUpload.DrawingExternalId;
        }

        var linkedModels = uploadPlugin.GetUploadState().prh().Where(source => downloadedFileGuiIds.GetPrimaryMap().ContainsKey(source.Guid) && source.GetItems() != null).ToList();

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

        metadataContainer.DisciplineSet.ddz(downloadedFileGuiIds);
    }

    protected virtual void OnUnavailable()
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337330141), null);
    }

    protected virtual bool TryAuthorize(out string error)
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337330049), null);
        ValidationEventArgs args = new ValidationEventArgs(ExportResult.CreateWithOptions(ExportStatus.PROCESSING, new ItemLocation
        {
            fsh = MessageCatalog.iuu,
            fsi = 0
        }), string.Empty, string.Empty);
        this.OnPipelineStatus(this, args);

        error = ResourceStrings.LookupString(-337330084);
        return true;
    }

    protected virtual void LogStatus(ExportResult jobStatuses)
    {
        Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337330094), jobStatuses?.Status), null);
    }

    protected virtual void LogResult(ExportResult jobStatuses)
    {
        Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337330008), jobStatuses?.Status, jobStatuses?.File?.__nbcfc1e4cecb35c033d6ff38d() ?? string.Empty), null);
    }

    private bool HasEnoughDiskSpace()
    {
        double minDiskSpaceOffset = UnitConversion.GigaBytesToBytes(3d);
        var diskSpaceLeft = SystemHelpers.GetFreeDiskSpace();
        if (diskSpaceLeft > -1 && diskSpaceLeft < minDiskSpaceOffset)
        {
            var showWarningAnswer = MessageBoxHelper.QueryMessage(
                ResourceStrings.LookupString(-337364232),
                MessageCatalog.iri.ToPlainText(),
                MessageCatalog.irj.ToPlainText(),
                MessageCatalog.iuz.__nbcfc1e4cecb35c033d6ff38d(),
                MessageCatalog.iva.__nbcfc1e4cecb35c033d6ff38d());

            if (showWarningAnswer.HasValue && showWarningAnswer.Value == ButtonResult.Cancel)
            {
                return false;
            }
        }

        return true;
    }

    private bool ConfirmSelectedItems()
    {
        var selectedItems = uploadPlugin.GetUploadState2().tct;
        var selectedItemsIds = selectedItems.Select(item => item.NativeFileGuid).ToList() ?? new List<string>();

        if (uploadPlugin.GetUploadState2().hyr().dss(selectedItemsIds))
        {
            var showWarningAnswer = MessageBoxHelper.QueryMessage(
                ResourceStrings.LookupString(-337364232),
                MessageCatalog.iqf.ToPlainText(),
                MessageCatalog.iwq.ToPlainText(),
                MessageCatalog.ira.__nbcfc1e4cecb35c033d6ff38d(),
                MessageCatalog.iqz.__nbcfc1e4cecb35c033d6ff38d());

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

        var uploadStatus = ((ValidationEventArgs)e).GetContext();
        uploadPlugin.SendExportResult(uploadStatus);
    }

    private bool ValidateState(out string error)
    {
        if (uploadPlugin == null)
        {
            error = ResourceStrings.LookupString(-337329937);
            return false;
        }

        if (uploadPlugin.__n1e9d6b73c8a2268669bafab3()?.IsAuthenticated() != true)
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
        statusCallback(MessageCatalog.itq.ToPlainText(), NoticeKind.info, 10000);
    }

    public void ShowInfoAlt()
    {
        statusCallback(MessageCatalog.itr.ToPlainText(), NoticeKind.info, 10000);
    }

    public void ShowKind(NoticeKind type)
    {
        statusCallback(MessageCatalog.iqh.ToPlainText(), type, 10000);
    }

    public void ShowStatusInfo()
    {
        statusCallback(MessageCatalog.its.ToPlainText(), NoticeKind.info, 10000);
    }

    public void ShowProgressInfo()
    {
        statusCallback(MessageCatalog.itt.ToPlainText(), NoticeKind.info, 10000);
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

public struct MessageBoxOptions
{
    public static MessageBoxOptions PrimaryBox;

    public static MessageBoxOptions SecondaryBox;

    private string title;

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
        PrimaryBox.SetMessage(MessageCatalog.iqg.ToPlainText());
        PrimaryBox.SetCaption(string.Empty);
        PrimaryBox.SetIcon(MessageBoxIcon.OK);

        SecondaryBox = new MessageBoxOptions();
        SecondaryBox.SetTitle(ResourceStrings.LookupString(-337364232));
        SecondaryBox.SetMessage(MessageCatalog.iqf.ToPlainText());
        SecondaryBox.SetCaption(string.Empty);
        SecondaryBox.SetIcon(MessageBoxIcon.YesNo);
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
