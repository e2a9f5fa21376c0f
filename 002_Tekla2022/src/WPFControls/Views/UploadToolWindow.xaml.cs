/*
 * Runs the upload tool window on top of UploadPluginBase. It builds the dialog at its saved size
 * or at a first-run size, and it checks export settings before a session is prepared. Once a
 * project ID is known, it shows the dialog, and it closes the dialog on command. The dialog field
 * is set in CreateClientServiceHandle and read by OnStart, HandleClosingCommand and the Closing
 * handler; OnStart returns without showing anything if the field is still null. Candidate base
 * points are matched to a document by GUID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calbedex.Plugins.Core.Config;
using TalbeZa.Core.SharedCommands.MessageBoxCommands;

public sealed class UploadWindowController : UploadPluginBase
{
    /// <summary>
    /// Set in CreateClientServiceHandle and null until then.
    /// </summary>
    private ProgressReporter2 _uploadToolDialog;

    protected override void OnInitialized()
    {
        base.OnInitialized();
        CommandRegistry.Register(new ModelCommandRegistrar());
    }

    protected override IServiceClient CreateClientServiceHandle()
    {
        var firstTime = UserConfig.GetProperty(c => c.FirstTimeOpeningUpload);
        int height, width;
        // On first open a fixed size of 1600 by 1000 is used; later opens take the stored height
        // and width.
        if (firstTime)
        {
            height = 1000;
            width = 1600;
        }
        else
        {
            height = UserConfig.GetProperty(c => c.UploadWindowHeight);
            width = UserConfig.GetProperty(c => c.UploadWindowWidth);
        }

        _uploadToolDialog = new ProgressReporter2(height, width)
        {
            MinHeight = 600,
            MinWidth = 800,
        };
        _uploadToolDialog.Closing += OnDialogClosing;
        return _uploadToolDialog;
    }

    protected override bool TryPrepareSession(FileCollection config, out string error)
    {
        error = string.Empty;
        // When export settings are not active, they are processed first and then checked. Missing
        // required fields stop the session with an error string and a warning whose button
        // handlers do nothing; otherwise the base class decides.
        if (!config.ExportSettings.ExecuteIfExportSettingsActive())
        {
            UploadPlugin2.ProcessUpload(this, config.ExportSettings);
            if (!config.ExportSettings.RequiredFieldsAreFilled())
            {
                error = StringPool.GetString(744488695);
                MessageBoxService.ShowMessageBox(
                    CommandFactory.ExportWarningTitle.GetText(),
                    CommandFactory.ExportWarningMessage.GetText(),
                    MessageBoxIcon.Warning,
                    () => { },
                    new[] { new MessageBoxButtonAction { Label = CommandFactory.ExportSettingsTabName.GetText(), Kind = MessageBoxButtonType.Primary, Handler = () => { } } });
                return false;
            }
        }

        return base.TryPrepareSession(config, out error);
    }

    protected override void OnStart()
    {
        long? projectId = GetUser()?.ProjectId;
        if (!projectId.HasValue)
        {
            // A missing project ID throws even when no dialog exists, because this check comes
            // before the null test.
            throw new Exception("SessionConfiguration ProjectId could not be parsed as long");
        }

        if (_uploadToolDialog == null)
            return;

        // The window ID is the session ID plus a fixed suffix, and the project ID is passed as its
        // decimal string.
        var windowId = GetSessionId() + StringPool.GetString(744420579);
        _uploadToolDialog.DisplayWindow(windowId, "Upload", projectId.Value.ToString());
        CreateView().SetWindowReference(_uploadToolDialog);
    }

    protected override BasePointInfo SelectFirstCandidate(List<BasePointInfo> candidates, DocumentBase document)
    {
        var serializer = document as BasePointXmlSerializer;
        var targetGuid = document.GetKey();
        var name = serializer.GetName();
        // An empty key returns null without logging; a key with no matching candidate logs the
        // document name and key and also returns null.
        if (string.IsNullOrEmpty(targetGuid))
        {
            return null;
        }

        // Only the first candidate with an equal GUID is taken.
        var match = candidates.FirstOrDefault(c => c.Guid == targetGuid);
        if (match == null)
        {
            Logger.LogError(StringPool.GetString(744488806) + name + StringPool.GetString(744417011) + targetGuid + StringPool.GetString(744488884), null);
        }

        return match;
    }

    protected override ExportRequest CreateExportRequest()
    {
        var enableExportModel = GetUser().IsExportModelEnabled();
        return new ModuleApi(enableExportModel, UploadPluginBase.IsSharedFile(this));
    }

    protected override FileCollection CreateSession()
    {
        return new ContextFactory();
    }

    protected override void HandleClosingCommand()
    {
        _uploadToolDialog.Close();
    }

    private void OnDialogClosing(object sender, CancelEventArgs e)
    {
        // Unsubscribing first means this handler runs once per subscription, even if Closing is
        // raised again while HandleCloseCommand runs.
        if (_uploadToolDialog != null)
            _uploadToolDialog.Closing -= OnDialogClosing;
        HandleCloseCommand();
    }
}
