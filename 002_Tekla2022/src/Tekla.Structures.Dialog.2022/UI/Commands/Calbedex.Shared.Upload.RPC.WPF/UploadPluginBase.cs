/*
 * Runs an upload session inside a web view, from start-up checks through per-file editing to
 * export. CanStart builds the shared DataClient from the RuleService cache, loads and synchronizes
 * a candidate FileCollection, and only installs it as the settings store when every step succeeds.
 * CreateUploadComponentInfo then loads files, creates the column plugins and builds the layout
 * that the web page shows. Later calls from the page read and change file properties, column
 * visibility and previews, and then validate and export the chosen files. Results go back through
 * the upload client service held in m_clientService, so GetHostConfig must have run before any
 * Send or Update call. CanStart must also have run before anything that reads the file store.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.RPC.Commands;
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Upload.RPC.ClientServices;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using TalbeZa.Core.SharedCommands;
using TalbeZa.Core.SharedCommands.MessageBoxCommands;
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

/// <summary>
/// Subclasses supply the client service handle through CreateClientServiceHandle and can override
/// the session factory, validation, preparation, preview and file-added hooks. Most members read
/// their state through GetSettingsStore, so they work on whichever session was installed last.
/// </summary>
public abstract class UploadPluginBase : WebViewHost, IWebViewSession, IPluginSession, IDisposable
{
    /// <summary>
    /// Holds the project files, settings, base points and validation failures. CanStart creates it
    /// from the cache before its checks, so it is replaced even when a later start step fails, and
    /// it stays null until then.
    /// </summary>
    private DataClient m_fileStore;

    /// <summary>
    /// Holds the current upload session. OnInitialized fills it from CreateSession, and CanStart or
    /// RefreshSession replace it only after synchronization and TryPrepareSession succeed.
    /// </summary>
    private FileCollection m_settingsStore;

    /// <summary>
    /// Set once in the constructor from the data provider. It serves drawing previews and versions,
    /// plugin creation and the typed engine returned by GetDataStore.
    /// </summary>
    private RuleService m_cache;

    /// <summary>
    /// Created in OnAttached. It forwards host notifications to OnHostEvent, which relays them to
    /// the web client.
    /// </summary>
    private MessageDispatcher m_transport;

    /// <summary>
    /// Created in GetHostConfig and bound to this instance. CollectItems adds it to the command
    /// list, so it is null there if GetHostConfig has not run yet.
    /// </summary>
    private UploadServiceCommands m_uploadServiceCommands;

    /// <summary>
    /// The client returned by CreateClientServiceHandle in GetHostConfig. Every Send, Update and
    /// Reload call targets it, and OnHostEvent and CheckClientServices fall back to it when the
    /// default service is not running.
    /// </summary>
    private IServiceClient m_clientService;

    /// <summary>
    /// Built in the constructor and never reassigned. It locates button plugins by name for
    /// RunUploadCommand and builds the upload layout from the column plugins.
    /// </summary>
    protected readonly UploadLayoutBuilder m_layoutBuilder;

    /// <summary>
    /// Backing delegate for the export-completed notification. It is changed only through the
    /// compare-exchange loops below and raised at the end of a successful StartExport.
    /// </summary>
    private EventHandler m_exportCompleted;

    /// <summary>
    /// Called once for each GetHostConfig call, and the result becomes the target client for all
    /// messages sent to the web page.
    /// </summary>
    protected abstract IServiceClient CreateClientServiceHandle();

    /// <summary>
    /// The cache must exist before anything else, because GetDataStore, CanStart and the preview
    /// helpers all read it through GetCache.
    /// </summary>
    protected UploadPluginBase(IProjectDataProvider dataProvider)
    {
        SetCache(new RuleService(dataProvider));
        m_layoutBuilder = new UploadLayoutBuilder();
        ArgumentChecks.NotNull(GetCache(), StringPool.GetString(744372523), StringPool.GetString(744372567));
    }

    public DataClient GetFileStore()
    {
        return m_fileStore;
    }

    private void SetFileStore(DataClient value)
    {
        m_fileStore = value;
    }

    public FileCollection GetSettingsStore()
    {
        return m_settingsStore;
    }

    internal void SetSettingsStore(FileCollection value)
    {
        m_settingsStore = value;
    }

    public RuleService GetCache()
    {
        return m_cache;
    }

    private void SetCache(RuleService value)
    {
        m_cache = value;
    }

    public MessageDispatcher GetTransport()
    {
        return m_transport;
    }

    private void SetTransport(MessageDispatcher value)
    {
        m_transport = value;
    }

    /// <summary>
    /// Gives the settings store a fresh session from CreateSession, so members that read
    /// GetSettingsStore have an object to work on before CanStart installs the synchronized one.
    /// </summary>
    protected override void OnInitialized()
    {
        InitializeSettingsStore();
    }

    /// <summary>
    /// Runs the action against the UploadClientService on the given client through the service
    /// host. It is the single path used to push results to the web page.
    /// </summary>
    private void InvokeUploadService(Action<UploadClientService> action, IServiceClient client)
    {
        GetServiceHost().InvokeService<UploadClientService>(client, action);
    }

    /// <summary>
    /// Same routing as InvokeUploadService but for the BaseClientService. It is used only to ask
    /// the client to confirm window closing.
    /// </summary>
    private void InvokeBaseService(Action<BaseClientService> action, IServiceClient client)
    {
        GetServiceHost().InvokeService<BaseClientService>(client, action);
    }

    /// <summary>
    /// Session factory used by OnInitialized, CanStart and RefreshSession. An override decides the
    /// concrete FileCollection type that every later step works on.
    /// </summary>
    protected virtual FileCollection CreateSession()
    {
        return new FileCollection();
    }

    /// <summary>
    /// Adds a handler without a lock. The loop combines the handler into the delegate it last read
    /// and stores the result only if the field still holds that same delegate. If another thread
    /// changed it in between, CompareExchange returns the newer delegate and the combine is retried
    /// against it, so no concurrent add or remove is lost.
    /// </summary>
    public void AddExportCompleted(EventHandler eventHandler)
    {
        EventHandler current = m_exportCompleted;
        EventHandler comparand;
        do
        {
            comparand = current;
            EventHandler value = (EventHandler)Delegate.Combine(comparand, eventHandler);
            current = Interlocked.CompareExchange(ref m_exportCompleted, value, comparand);
        }
        while ((object)current != comparand);
    }

    /// <summary>
    /// Removes a handler with the same retry loop as AddExportCompleted. Removing a handler that
    /// was never added leaves the delegate unchanged, and the loop ends after one pass.
    /// </summary>
    public void RemoveExportCompleted(EventHandler eventHandler)
    {
        EventHandler current = m_exportCompleted;
        EventHandler comparand;
        do
        {
            comparand = current;
            EventHandler value = (EventHandler)Delegate.Remove(comparand, eventHandler);
            current = Interlocked.CompareExchange(ref m_exportCompleted, value, comparand);
        }
        while ((object)current != comparand);
    }

    /// <summary>
    /// Exports the files named by their native GUIDs. It first maps each GUID onto the session's
    /// upload files and then validates the mapped files. Only after both pass are the export
    /// settings handled, the results applied and the completion event raised.
    /// </summary>
    internal void StartExport(List<string> exportFiles, PluginWeb_UploadExportSettings exportSettings)
    {
        Logger.LogInfo(string.Format(StringPool.GetString(744372611), exportFiles.Count), null);
        List<PluginWeb_File> list = GetSettingsStore().UploadFiles.Where((PluginWeb_File pcf) => exportFiles.Contains(pcf.NativeFileGuid)).ToList();
        // Any GUID without a matching upload file makes the counts differ and fails the whole
        // export. Duplicates do the same: ["a","a"] maps to one file, so 2 != 1 and the export is
        // reported as failed.
        if (exportFiles.Count != list.Count)
        {
            HandleErrorInFileExport(exportFiles, list);
            return;
        }
        if (!ValidateFiles(list))
        {
            return;
        }
        // The settings are handled before the results are applied, because ApplyExportResults is
        // given the settings' LogMessage.
        exportSettings.HandleSettings();
        GetSettingsStore().ApplyExportResults(list, exportSettings.LogMessage);
        // Raised only on the success path. Each earlier return has already sent a FAILED result to
        // the web page instead.
        m_exportCompleted?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Logs both counts, tolerating null lists, and sends a generic upload-failed result that is
    /// not tied to any file.
    /// </summary>
    private void HandleErrorInFileExport(List<string> filenames, List<PluginWeb_File> mappedPluginFiles)
    {
        Logger.LogFatal(string.Format(StringPool.GetString(744372687), filenames?.Count, mappedPluginFiles?.Count), null);
        SendExportResult(ExportResult.Create(ExportStatus.FAILED, CommandFactory.UploadFailed, false, string.Empty));
    }

    /// <summary>
    /// Casts the cache's engine to the requested provider type. It throws InvalidCastException when
    /// the engine is not a T.
    /// </summary>
    protected T GetDataStore<T>() where T : IProjectDataProvider
    {
        return (T)(object)GetCache().GetEngine();
    }

    /// <summary>
    /// Last step of ValidateFiles, reached only after the built-in checks pass. The default accepts
    /// every file list.
    /// </summary>
    protected virtual bool CustomInitPagePreUploadValidation(List<PluginWeb_File> pluginCachedFiles)
    {
        return true;
    }

    /// <summary>
    /// Validates in a fixed order: non-empty list, per-file rules, dependency rules for shared
    /// files, then the subclass hook. Each failed stage sends a FAILED export result to the page
    /// and returns false without running the later stages.
    /// </summary>
    protected bool ValidateFiles(List<PluginWeb_File> pluginCachedFiles)
    {
        if (pluginCachedFiles == null || pluginCachedFiles.Count <= 0)
        {
            SendExportResult(ExportResult.Create(ExportStatus.FAILED, CommandFactory.NoFilesToUpload, false, string.Empty));
            return false;
        }
        // Produces one ValidationResult per file, so results line up with the files they came
        // from.
        List<ValidationResult> validations = ValidatorExtensions.ValidateEach<PluginWeb_File>(new PluginWebFileValidator(this), pluginCachedFiles);
        if (ValidatorExtensions.AnyInvalid(validations))
        {
            // The combined message starts with the upload-failed header, and messages for errors
            // that carry no file are added after it.
            List<CommandFactory.IMessage> messages = new List<CommandFactory.IMessage> { CommandFactory.UploadFailed };
            foreach (ValidationResult validation in validations)
            {
                string fileGuid = string.Empty;
                // Strips the file GUID and property keys out of the raw error messages. fileGuid
                // stays empty when no error carried one.
                Dictionary<string, string> fieldTranslationDict = GetPropertyTranslationDict(validation, ref fileGuid);
                CommandFactory.Message overlayMessage = new CommandFactory.Message(string.Join(StringPool.GetString(744416922), fieldTranslationDict.Values), Array.Empty<object>());
                // Errors tied to a file are sent as their own result with the field-to-message
                // map, so the page can flag that file. They are not added to the combined message.
                if (!string.IsNullOrEmpty(fileGuid))
                {
                    SendExportResult(ExportResult.Create(ExportStatus.FAILED, overlayMessage, fieldTranslationDict, true, fileGuid));
                    continue;
                }
                // Errors without a file GUID join the combined message unless
                // ValidationFormatter.IsAffirmative accepts their formatted text.
                if (!ValidationFormatter.IsAffirmative(overlayMessage.FormatText()))
                {
                    messages.Add(overlayMessage);
                }
            }
            // The combined failure is sent even when every error went out per file. In that case
            // it carries only the upload-failed header.
            SendExportResult(ExportResult.Create(ExportStatus.FAILED, CommandFactory.Combine(messages), false, string.Empty));
            return false;
        }
        // Dependency validation runs only when the revision found from the session frame reports
        // IsCompatible.
        if (IsSharedFile(this))
        {
            List<ValidationResult> sessionValidations = ValidateSession(pluginCachedFiles);
            if (ValidatorExtensions.AnyInvalid(sessionValidations))
            {
                // Starts with the dependency-failure header and then lists every error message
                // from every invalid model.
                List<CommandFactory.IMessage> messages2 = new List<CommandFactory.IMessage>();
                messages2.Add(CommandFactory.DependencyValidationFailed);
                foreach (ValidationResult item in sessionValidations)
                {
                    foreach (ValidationFailure error in item.Errors)
                    {
                        messages2.Add(new CommandFactory.Message(error.ErrorMessage, Array.Empty<object>()));
                    }
                }
                SendExportResult(ExportResult.Create(ExportStatus.FAILED, CommandFactory.Combine(messages2), false, string.Empty));
                return false;
            }
        }
        return CustomInitPagePreUploadValidation(pluginCachedFiles);
    }

    /// <summary>
    /// Builds a map from property key to cleaned message for one validation result. TryRemoveMatch
    /// strips a match from each error and fills fileGuid, and TryRemoveGroup strips a group and
    /// fills propertyKey. Errors with the same key overwrite earlier ones through the indexer, and
    /// errors that leave the key empty are not added.
    /// </summary>
    private Dictionary<string, string> GetPropertyTranslationDict(ValidationResult validation, ref string fileGuid)
    {
        string propertyKey = string.Empty;
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        foreach (ValidationFailure error in validation.Errors)
        {
            string singleValidationMessage = SystemHelpers.TryRemoveGroup(SystemHelpers.TryRemoveMatch(error.ErrorMessage, ref fileGuid), ref propertyKey);
            if (!string.IsNullOrEmpty(propertyKey))
            {
                dictionary[propertyKey] = singleValidationMessage;
            }
        }
        return dictionary;
    }

    /// <summary>
    /// Builds the dependency validator from the dependencies of the project's upload result. It
    /// then validates only the collected models for which UploadPlanner reports an existing upload
    /// in the session, file store and cached files.
    /// </summary>
    public virtual List<ValidationResult> ValidateSession(List<PluginWeb_File> pluginCachedFiles)
    {
        UploadDependencyValidator validator = new UploadDependencyValidator(ReportHelpers.BuildUploadResult(GetProject().GetSelection().GetProjectApi(), GetSettingsStore()).GetDependencies());
        List<UploadModel> models = LevelMappingImporter.CollectModels(GetSettingsStore()).Where((UploadModel model) => UploadPlanner.HasExistingUpload(model, GetSettingsStore(), GetFileStore(), pluginCachedFiles)).ToList();
        return ValidatorExtensions.ValidateEach<UploadModel>(validator, models);
    }

    /// <summary>
    /// Returns an empty preview for an unknown GUID and for files of kind None. View and Drawing
    /// files get PDF data from the cache, while Model and IFC files get an empty preview object.
    /// Any other kind throws ArgumentOutOfRangeException.
    /// </summary>
    public PluginWeb_FilePreview GetFilePreview(string nativeFileGuid)
    {
        PluginWeb_File pluginWeb_File = GetSettingsStore().GetFile(nativeFileGuid);
        PluginWeb_FilePreview pluginWeb_FilePreview = new PluginWeb_FilePreview();
        if (pluginWeb_File == null)
        {
            return pluginWeb_FilePreview;
        }
        switch (pluginWeb_File.FileAssetType)
        {
            case ResourceKind.View:
            case ResourceKind.Drawing:
                pluginWeb_FilePreview = GetPdfPreview(pluginWeb_File);
                break;
            case ResourceKind.Model:
            case ResourceKind.IFC:
                pluginWeb_FilePreview = GetModelPreview();
                break;
            case ResourceKind.None:
                return pluginWeb_FilePreview;
            default:
                throw new ArgumentOutOfRangeException(string.Format(StringPool.GetString(744359435), pluginWeb_File.FileAssetType, nativeFileGuid));
        }
        return pluginWeb_FilePreview;
    }

    /// <summary>
    /// Chooses the property list by file kind in the same way as GetFilePreview. An unknown GUID or
    /// kind None yields an empty list, and other unlisted kinds throw.
    /// </summary>
    public List<KeyValueStringString> GetFilePreviewProperties(string nativeFileGuid)
    {
        Logger.LogDebug(StringPool.GetString(744359512) + nativeFileGuid, null);
        PluginWeb_File file = GetSettingsStore().GetFile(nativeFileGuid);
        if (file == null)
        {
            return new List<KeyValueStringString>();
        }
        Logger.LogDebug(StringPool.GetString(744359548) + file.FileName, null);
        switch (file.FileAssetType)
        {
            case ResourceKind.View:
            case ResourceKind.Drawing:
                return GetPdfFileProperties(file);
            case ResourceKind.Model:
            case ResourceKind.IFC:
                return GetModelFileProperties(file);
            case ResourceKind.None:
                return new List<KeyValueStringString>();
            default:
                throw new ArgumentOutOfRangeException(string.Format(StringPool.GetString(744359435), file.FileAssetType, nativeFileGuid));
        }
    }

    /// <summary>
    /// Creates the session type through Activator with nonPublic set, so T may have a non-public
    /// parameterless constructor. The session is marked loaded only when the settings store is
    /// ready and has entries. Each later check that fails logs, marks it not loaded and returns it
    /// uninitialized. Initialize runs only when every check passes, and message stays empty unless
    /// the file list validation fails.
    /// </summary>
    internal T CreateSessionHandler<T>(out CommandFactory.Message message) where T : UploadSession
    {
        T session = (T)Activator.CreateInstance(typeof(T), true);
        message = new CommandFactory.Message(string.Empty, Array.Empty<object>());
        bool isLoaded = GetSettingsStore().IsReady && GetSettingsStore().Entries.Count > 0;
        session.SetIsLoaded(isLoaded);
        if (!isLoaded)
        {
            return session;
        }
        if (GetProject() == null)
        {
            Logger.LogFatal(StringPool.GetString(744359530), null);
            session.SetIsLoaded(false);
            return session;
        }
        IVisibilityFlags folder = null;
        // The folder lookup and access check run only for authenticated users. Otherwise folder
        // stays null and is passed to Initialize as null.
        if (GetUser().IsAuthenticated())
        {
            folder = GetProject().GetSelection().GetRepository().GetFolder(GetUser().FolderId);
            LongId? userId = GetUser().UserId;
            // A missing user id is treated as 0 for the access validator.
            if (!new AccessValidator(userId ?? (LongId)0L).Validate(folder).IsValid)
            {
                Logger.LogFatal(StringPool.GetString(744359633), null);
                session.SetIsLoaded(false);
                return session;
            }
        }
        // The revision is looked up from the settings frame's OffsetY and total. A null result
        // ends the load.
        ChunkInfo revision = GetProject()?.GetSelection().GetProjectApi().GetRevision(GetSettingsStore().Frame.OffsetY, GetSettingsStore().Frame.GetTotal());
        if (revision == null)
        {
            Logger.LogFatal(StringPool.GetString(744359701), null);
            session.SetIsLoaded(false);
            return session;
        }
        // On failure the formatted validation result is returned to the caller through message and
        // is also logged when it is not empty.
        ValidationResult validationResult = new FileListValidator().Validate(GetSettingsStore());
        if (!validationResult.IsValid)
        {
            Logger.LogFatal(StringPool.GetString(744359761), null);
            message = new CommandFactory.Message(ValidationFormatter.FormatResult(validationResult), Array.Empty<object>());
            if (!message.IsEmpty())
            {
                Logger.LogFatal(message.FormatText(), null);
            }
            session.SetIsLoaded(false);
            return session;
        }
        session.Initialize(GetSettingsStore(), GetProject(), GetFileStore(), revision, folder);
        return session;
    }

    /// <summary>
    /// Adds nothing to the base handling.
    /// </summary>
    protected override void OnMessage(StateChangedEventArgs args)
    {
        base.OnMessage(args);
    }

    /// <summary>
    /// Sealed, so every subclass gets the same command set: shared web-view commands with a
    /// viewport bridge, session commands and the upload commands bound to this instance. As a side
    /// effect it sets m_clientService and m_uploadServiceCommands, which later sends and
    /// CollectItems depend on.
    /// </summary>
    protected sealed override SelectionBundle GetHostConfig()
    {
        SelectionBundle bundle = default(SelectionBundle);
        m_clientService = CreateClientServiceHandle();
        bundle.Document = m_clientService;
        List<ServiceCommands> commands = new List<ServiceCommands>();
        WebViewSharedCommands sharedCommands = new WebViewSharedCommands();
        sharedCommands.WebViewSharedCommandsBehaviour = new ViewportBridge();
        commands.Add(sharedCommands);
        commands.Add(new SessionCommands());
        m_uploadServiceCommands = new UploadServiceCommands(this);
        commands.Add(m_uploadServiceCommands);
        bundle.Commands = commands;
        return bundle;
    }

    /// <summary>
    /// Wires host dispatcher messages through OnDispatcherMessage to OnHostEvent, which relays them
    /// to the web client.
    /// </summary>
    protected override void OnAttached()
    {
        SetTransport(new MessageDispatcher(OnDispatcherMessage));
    }

    /// <summary>
    /// Runs a named button plugin's filter on the given files on the UI thread. An unknown plugin
    /// name only logs and returns false. An exception reaching this method is shown as a
    /// command-failed message box, logged with the plugin name and reported as false.
    /// </summary>
    public bool RunUploadCommand(string pluginName, List<string> fileGuids)
    {
        ICustomButtonSource plugin = m_layoutBuilder.FindPlugin(pluginName);
        if (plugin == null)
        {
            Logger.LogFatal(StringPool.GetString(744359777) + pluginName + StringPool.GetString(744359857), null);
            return false;
        }
        try
        {
            UiDispatcher2.InvokeOnUiThread(() => plugin.ApplyButtonFilter(this, fileGuids), null);
            return true;
        }
        catch (Exception ex)
        {
            // The OK button handler and the close callback are both empty actions, so the box only
            // informs the user.
            MessageBoxButtonAction okButton = new MessageBoxButtonAction
            {
                Kind = MessageBoxButtonType.Primary,
                Label = CommandFactory.OkButton.Localize(),
                Handler = () => { }
            };
            MessageBoxService.ShowMessageBox(CommandFactory.CommandFailedTitle.Localize(), CommandFactory.CommandFailedMessage.Localize(), MessageBoxIcon.Error, () => { }, new MessageBoxButtonAction[] { okButton });
            Logger.LogFatal(StringPool.GetString(744359928) + pluginName, ex);
            return false;
        }
    }

    private void InitializeSettingsStore()
    {
        SetSettingsStore(CreateSession());
    }

    /// <summary>
    /// Makes sure the session frame has a label, using a new GUID string when GetLabel returns
    /// null, and then loads the revision for that frame. Server, connection and request exceptions
    /// each get their own error text. Anything else, including a missing frame, gets the
    /// unexpected-error text, and every failure returns false.
    /// </summary>
    internal bool RunSessionUpload(FileCollection session)
    {
        try
        {
            FrameInfo frame = session.Frame;
            string label = session.Frame.GetLabel();
            if (label == null)
            {
                label = Guid.NewGuid().ToString();
            }
            frame.SetLabel(label);
            FrameInfo currentFrame = session.Frame;
            ArgumentChecks.NotNull(currentFrame, StringPool.GetString(744358912), StringPool.GetString(744358960));
            LoadRevision(session, currentFrame, GetFileStore());
        }
        catch (Layers.ServerExceptionBase ex)
        {
            Logger.LogFatal(CommandFactory.ServerError.FormatText(), ex);
            MessageBoxButtonAction okButton = new MessageBoxButtonAction
            {
                Kind = MessageBoxButtonType.Primary,
                Label = CommandFactory.OkButton.Localize(),
                Handler = () => { }
            };
            MessageBoxService.ShowMessageBox(CommandFactory.ErrorTitle.Localize(), CommandFactory.ServerError.FormatText(), MessageBoxIcon.Error, () => { }, new MessageBoxButtonAction[] { okButton });
            return false;
        }
        catch (Layers.ConnectionException ex2)
        {
            Logger.LogFatal(CommandFactory.ConnectionError.FormatText(), ex2);
            MessageBoxButtonAction okButton2 = new MessageBoxButtonAction
            {
                Kind = MessageBoxButtonType.Primary,
                Label = CommandFactory.OkButton.Localize(),
                Handler = () => { }
            };
            MessageBoxService.ShowMessageBox(CommandFactory.ErrorTitle.Localize(), CommandFactory.ConnectionError.FormatText(), MessageBoxIcon.Error, () => { }, new MessageBoxButtonAction[] { okButton2 });
            return false;
        }
        catch (Layers.RequestException ex3)
        {
            Logger.LogFatal(CommandFactory.RequestError.FormatText(), ex3);
            MessageBoxButtonAction okButton3 = new MessageBoxButtonAction
            {
                Kind = MessageBoxButtonType.Primary,
                Label = CommandFactory.OkButton.Localize(),
                Handler = () => { }
            };
            MessageBoxService.ShowMessageBox(CommandFactory.ErrorTitle.Localize(), CommandFactory.RequestError.FormatText(), MessageBoxIcon.Error, () => { }, new MessageBoxButtonAction[] { okButton3 });
            return false;
        }
        catch (Exception ex4)
        {
            Logger.LogFatal(StringPool.GetString(744359018), ex4);
            MessageBoxButtonAction okButton4 = new MessageBoxButtonAction
            {
                Kind = MessageBoxButtonType.Primary,
                Label = CommandFactory.OkButton.Localize(),
                Handler = () => { }
            };
            MessageBoxService.ShowMessageBox(CommandFactory.ErrorTitle.Localize(), CommandFactory.UnexpectedError.FormatText(), MessageBoxIcon.Error, () => { }, new MessageBoxButtonAction[] { okButton4 });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds what the web page needs to show the upload table, and the steps must run in this
    /// order. It warns about file store validation failures, loads files into the session and
    /// creates plugins from the row source. It then applies defaults, builds and stores the layout,
    /// optionally adds the folder tree and finally initializes the plugins against that layout. Any
    /// failure sends an error overlay and returns null, so callers must handle null.
    /// </summary>
    internal PluginWeb_UploadComponentInfo CreateUploadComponentInfo()
    {
        Logger.LogInfo(StringPool.GetString(744359086), null);
        PluginWeb_UploadComponentInfo uploadComponentInfo = new PluginWeb_UploadComponentInfo();
        try
        {
            // Requires CanStart to have created the file store first.
            ArgumentChecks.NotNull(GetFileStore(), StringPool.GetString(744359107), StringPool.GetString(744359148));
            if (GetFileStore().GetValidationFailures().Any())
            {
                ShowValidationTip(GetFileStore().GetValidationFailures());
            }
            // Measure runs the load and records it under the given label. The files come from the
            // file store using the session frame and its request settings.
            SystemHelpers.Measure(() => GetSettingsStore().LoadFiles(GetFileStore(), GetSettingsStore().Frame, GetSettingsStore().GetRequestSettings()), StringPool.GetString(744359207));
            Logger.LogInfo(StringPool.GetString(744359245), null);
            RowSource rowSource = CreateExportRequest();
            // Plugins are created before ApplyDefaults and the layout, because BuildLayout takes
            // this plugin list.
            List<FilePluginBase> plugins = GetSettingsStore().CreatePlugins(rowSource, GetSettingsStore().GetRequestSettings(), GetCache());
            GetSettingsStore().ApplyDefaults();
            PluginWeb_UploadLayout layout = m_layoutBuilder.BuildLayout(this, plugins);
            GetSettingsStore().SetLayout(layout);
            // The folder tree is added only when ServiceLocator2.ShowFolders allows it.
            if (ServiceLocator2.ShowFolders())
            {
                GetSettingsStore().SetFolders(GetFolderTree());
            }
            Logger.LogInfo(StringPool.GetString(744359281), null);
            // Plugins are initialized only after the layout has been stored on the session.
            SystemHelpers.Measure(() => GetSettingsStore().InitializePlugins(this, plugins), StringPool.GetString(744359305));
            uploadComponentInfo.Layout = layout;
            uploadComponentInfo.UploadFiles = GetSettingsStore().UploadFiles;
            uploadComponentInfo.LastUploadedFiles = GetSettingsStore().LastUploadedFiles;
            Logger.LogInfo(StringPool.GetString(744359337), null);
            return uploadComponentInfo;
        }
        catch (Layers.ServerExceptionBase ex)
        {
            Logger.LogFatal(CommandFactory.ServerError.FormatText(), ex);
            PluginWeb_ErrorOverlayParams param = new PluginWeb_ErrorOverlayParams(CommandFactory.ServerError.FormatText(), StringPool.GetString(744359423), false);
            SendErrorOverlay(param);
            return null;
        }
        catch (Layers.ConnectionException ex2)
        {
            Logger.LogFatal(CommandFactory.ConnectionError.FormatText(), ex2);
            PluginWeb_ErrorOverlayParams param2 = new PluginWeb_ErrorOverlayParams(CommandFactory.ConnectionError.FormatText(), StringPool.GetString(744359423), false);
            SendErrorOverlay(param2);
            return null;
        }
        catch (Layers.RequestException ex3)
        {
            Logger.LogFatal(CommandFactory.RequestError.FormatText(), ex3);
            PluginWeb_ErrorOverlayParams param3 = new PluginWeb_ErrorOverlayParams(CommandFactory.RequestError.FormatText(), StringPool.GetString(744359423), false);
            SendErrorOverlay(param3);
            return null;
        }
        catch (Exception ex4)
        {
            Logger.LogFatal(StringPool.GetString(744359018), ex4);
            PluginWeb_ErrorOverlayParams param4 = new PluginWeb_ErrorOverlayParams(StringPool.GetString(744358429), StringPool.GetString(744359423), false);
            SendErrorOverlay(param4);
            return null;
        }
    }

    /// <summary>
    /// Loads the file mappings and stops quietly when LoadMappings returns false. Otherwise the
    /// mapping request runs inside a busy scope that ends as soon as the request returns or throws.
    /// </summary>
    private void UploadFileMappings(FileCollection session)
    {
        FileMappingUploader uploader = new FileMappingUploader(this, session, new MappingRequestOptions());
        if (!uploader.LoadMappings())
        {
            return;
        }
        using (new BusyScope())
        {
            uploader.ExecuteRequest();
        }
    }

    /// <summary>
    /// Loads the revision through ServiceLocator2's project API, using both frame offsets and the
    /// current file store.
    /// </summary>
    private void LoadRevision(FileCollection session, FrameInfo frame, DataClient dataClient)
    {
        session.LoadRevision(ServiceLocator2.GetSelection().GetProjectApi(), frame.OffsetX, frame.OffsetY, dataClient);
    }

    /// <summary>
    /// Supplies the row source that CreatePlugins receives in CreateUploadComponentInfo. Whether
    /// mappings are used follows ServiceLocator2.UseMappings.
    /// </summary>
    protected virtual DefaultRowSource CreateExportRequest()
    {
        return new DefaultRowSource(ServiceLocator2.UseMappings());
    }

    /// <summary>
    /// Sends host notifications to the default service when it is running, and otherwise to this
    /// instance's own client service.
    /// </summary>
    protected override void OnHostEvent(string message, MessageDispatcher.NotificationKind kind, int code)
    {
        IServiceClient client = GetServiceHost().GetDefaultService();
        if (!GetServiceHost().IsRunning(client))
        {
            client = m_clientService;
        }
        InvokeUploadService(service => service.SendMessage(message, kind, code), client);
    }

    /// <summary>
    /// Wraps the result for the page and sends it to this instance's client service, so it depends
    /// on GetHostConfig having set m_clientService.
    /// </summary>
    public void SendExportResult(ExportResult exportResult)
    {
        PluginWeb_ExportResult result = new PluginWeb_ExportResult(exportResult);
        InvokeUploadService(service => service.ExportProcessingInfoUI(result), m_clientService);
    }

    /// <summary>
    /// Pushes every upload file in the current session to the web page.
    /// </summary>
    public void ReloadFiles()
    {
        UploadSelectedFilesInWeb(GetSettingsStore().UploadFiles);
    }

    /// <summary>
    /// The page receives only the files passed in, so callers pass just the changed files when they
    /// can.
    /// </summary>
    public void UploadSelectedFilesInWeb(List<PluginWeb_File> files)
    {
        InvokeUploadService(service => service.UpdateAngularWebFiles(files), m_clientService);
    }

    /// <summary>
    /// Attaches a warning to one property of one file on the page. SendErrorForFile does the same
    /// for errors.
    /// </summary>
    public void SendWarningForFile(string fileGuid, string propertyName, string message)
    {
        InvokeUploadService(service => service.AddWarningMsgForFile(fileGuid, propertyName, message), m_clientService);
    }

    public void SendErrorForFile(string fileGuid, string propertyName, string message)
    {
        InvokeUploadService(service => service.AddErrorMsgForFile(fileGuid, propertyName, message), m_clientService);
    }

    public void SendErrorOverlay(PluginWeb_ErrorOverlayParams param)
    {
        InvokeUploadService(service => service.SendErrorOverlayParameters(param), m_clientService);
    }

    /// <summary>
    /// Last gate before a synchronized session is installed. Returning false makes CanStart or
    /// RefreshSession log the reason and keep the previous session.
    /// </summary>
    protected virtual bool TryPrepareSession(FileCollection session, out string reason)
    {
        reason = string.Empty;
        return true;
    }

    /// <summary>
    /// Sealed start gate. It returns false when the user is not logged in, the upload module is
    /// disabled, the account id is 0, the file store has no files, the loaded session has no frame,
    /// synchronization fails or TryPrepareSession refuses. The new session becomes the settings
    /// store only when every step passes.
    /// </summary>
    protected sealed override bool CanStart()
    {
        ITeklaHost project = GetProject();
        ArgumentChecks.NotNull(project, StringPool.GetString(744420528), StringPool.GetString(744358456));
        if (!project.IsLoggedIn() || !ServiceLocator2.IsModuleEnabled(PluginModule.Upload, true))
        {
            return false;
        }
        if (GetUser().AccountId == 0L)
        {
            Logger.LogFatal(string.Format(StringPool.GetString(744358516), GetUser()), null);
            MessageBoxService.ShowDefaultMessage();
            return false;
        }
        FileCollection session = CreateSession();
        // The progress indicator stays up through file loading and synchronization and is closed
        // before TryPrepareSession runs.
        using (MessageBoxService.GetHost().BeginProgress(CommandFactory.CreateForProgram(ValidationState.GetProgramType())))
        {
            SetFileStore(DataClient.Create(GetCache()));
            if (GetFileStore().GetFiles().Count == 0)
            {
                MessageBoxButtonAction okButton = new MessageBoxButtonAction
                {
                    Kind = MessageBoxButtonType.Primary,
                    Label = CommandFactory.OkButton.Localize(),
                    Handler = () => { }
                };
                MessageBoxService.ShowMessageBox(CommandFactory.UploadFailed.Localize(), CommandFactory.NoFilesFound.Localize(), MessageBoxIcon.Error, () => { }, new MessageBoxButtonAction[] { okButton });
                return false;
            }
            MessageBoxService.GetHost().SetProgressMessage(CommandFactory.LoadingFiles);
            // tryUpload is true here, so the building service first tries its own upload before
            // falling back to registering a drawing request.
            LoadSessionFiles(session, true);
            if (session.Frame == null)
            {
                return false;
            }
            MessageBoxService.GetHost().SetProgressMessage(CommandFactory.PreparingSession);
            if (!SynchronizeSession(session))
            {
                Logger.LogFatal(StringPool.GetString(744358602), null);
                return false;
            }
        }
        string reason;
        if (!TryPrepareSession(session, out reason))
        {
            Logger.LogWarning(StringPool.GetString(744358675) + reason, null);
            return false;
        }
        SetSettingsStore(session);
        return true;
    }

    /// <summary>
    /// Picks the first candidate that reports IsDefault. First throws InvalidOperationException
    /// when none does, and inside SynchronizeSession that exception is caught, logged and shown as
    /// the default message.
    /// </summary>
    protected virtual BasePointInfo SelectFirstCandidate(List<BasePointInfo> candidates, DocumentBase document)
    {
        return candidates.First((BasePointInfo candidate) => candidate.IsDefault());
    }

    /// <summary>
    /// Brings a freshly loaded session up to date in a fixed order: user id, frame label and
    /// revision, file mappings, a mapped check, optional mapping apply, Prepare, then base point
    /// and model info. Each step returns false on failure. An exception at any step is logged,
    /// shown as the default message and reported as false.
    /// </summary>
    private bool SynchronizeSession(FileCollection session)
    {
        try
        {
            // A missing user id is stored as 0.
            LongId userId = GetUser().UserId ?? (LongId)0L;
            session.SetUserId(userId);
            if (!RunSessionUpload(session))
            {
                return false;
            }
            UploadFileMappings(session);
            if (!session.IsMapped)
            {
                Logger.LogWarning(StringPool.GetString(744358734), null);
                return false;
            }
            // The mapping apply runs only when mappings are in use, and it fails the sync if no
            // project id is set.
            if (ServiceLocator2.UseMappings())
            {
                IProjectRepository repository = ServiceLocator2.GetSelection().GetRepository();
                LongId? projectId = ServiceLocator2.GetProjectId();
                if (!projectId.HasValue)
                {
                    return false;
                }
                // Settings are flagged true and plain files false, so ApplyMappings can tell the
                // two sources apart within a single sequence. The records on the next line use the
                // same flag for exports and other records.
                IEnumerable<(string, string, bool)> settings = GetFileStore().GetSettings().Select((PluginSettings4 setting) => (setting.Guid, setting.Name, true))
                    .Concat(GetFileStore().GetFiles().Select((FileEntry2 file) => (file.Guid, file.Name, false)));
                IEnumerable<(long, string, bool)> records = session.GetExports().Select((ExportRecord export) => (export.GetVersion(), export.GetDetail(), true))
                    .Concat(session.GetRecords().Select((Record record) => (record.GetVersion(), record.GetDetail(), false)));
                if (!session.ApplyMappings(repository, session.Frame.OffsetX, settings, records))
                {
                    return false;
                }
            }
            if (!session.Prepare())
            {
                return false;
            }
            // The base point is chosen from the file store's candidates by the overridable
            // SelectFirstCandidate and then passed with the session document into model info.
            BasePointInfo basePoint = SelectFirstCandidate(GetFileStore().GetBasePoints(), session.Document);
            session.ModelInfo.Initialize(basePoint, GetFileStore(), session.Document);
        }
        catch (Exception ex)
        {
            Logger.LogFatal(StringPool.GetString(744358814), ex);
            MessageBoxService.ShowDefaultMessage();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Adds the upload commands after the base items. The entry is null if GetHostConfig has not
    /// run.
    /// </summary>
    public override void CollectItems(ref List<ServiceCommands> items)
    {
        base.CollectItems(ref items);
        items.Add(m_uploadServiceCommands);
    }

    /// <summary>
    /// Runs on the UI thread. Facility-management projects use FMBuildingService, and all others
    /// use BuildingListProvider. When tryUpload is false, TryUpload is never called because of the
    /// short-circuit. When it is not called or fails, the provider's drawing request is registered
    /// with the service host under a busy scope.
    /// </summary>
    private void LoadSessionFiles(FileCollection session, bool tryUpload)
    {
        UiDispatcher2.InvokeOnUiThread(() =>
        {
            if (ServiceLocator2.IsFacilityManagement())
            {
                FMBuildingService buildingService = new FMBuildingService(this, session);
                if (!tryUpload || !buildingService.TryUpload())
                {
                    DrawingRequest request = buildingService.GetInfo();
                    ArgumentChecks.NotNull(request, StringPool.GetString(744372439), string.Empty);
                    IServiceClient client = GetServiceHost().RegisterCommands<DrawingRequest>(request);
                    using (new BusyScope())
                    {
                        GetServiceHost().Register(client);
                    }
                }
            }
            else
            {
                BuildingListProvider buildingProvider = new BuildingListProvider(this, session);
                if (!tryUpload || !buildingProvider.TryUpload())
                {
                    DrawingRequest request2 = buildingProvider.GetInfo();
                    ArgumentChecks.NotNull(request2, StringPool.GetString(744372439), string.Empty);
                    IServiceClient client2 = GetServiceHost().RegisterCommands<DrawingRequest>(request2);
                    using (new BusyScope())
                    {
                        GetServiceHost().Register(client2);
                    }
                }
            }
        }, null);
    }

    /// <summary>
    /// Picks the default service when it is running and otherwise falls back to this instance's
    /// client, then asks that client to confirm closing the window.
    /// </summary>
    public void CheckClientServices()
    {
        IServiceClient client = GetServiceHost().GetDefaultService();
        if (!GetServiceHost().IsRunning(client))
        {
            client = m_clientService;
        }
        InvokeBaseService(service => service.ConfirmWindowClose(), client);
    }

    /// <summary>
    /// Reloads the session without trying an upload and aborts when the new session has no frame.
    /// If the current session has a frame with the same OffsetX and total, nothing changes. For
    /// example, current 5/3 against new 5/3 returns, while 5/4 rebuilds. A rebuild resets the
    /// frame, synchronizes and prepares, then installs the session and reloads the page. Without a
    /// current frame it reinitializes instead.
    /// </summary>
    public void RefreshSession(List<string> fileGuids)
    {
        FileCollection session = CreateSession();
        LoadSessionFiles(session, false);
        if (session.Frame == null)
        {
            return;
        }
        if (GetSettingsStore().Frame != null)
        {
            long currentOffset = GetSettingsStore().Frame.OffsetX;
            long? newOffset = session.Frame?.OffsetX;
            if (currentOffset == newOffset)
            {
                long currentTotal = GetSettingsStore().Frame.GetTotal();
                long? newTotal = session.Frame?.GetTotal();
                if (currentTotal == newTotal)
                {
                    return;
                }
            }
            // Resets the frame from its own source before synchronizing, so the new frame data is
            // used.
            session.ResetFrame(session.Frame, session.GetFrameSource());
            if (!SynchronizeSession(session))
            {
                Logger.LogFatal(StringPool.GetString(744358602), null);
                return;
            }
            string reason;
            if (!TryPrepareSession(session, out reason))
            {
                Logger.LogWarning(StringPool.GetString(744358829) + reason, null);
                return;
            }
            SetSettingsStore(session);
            InvokeUploadService(service => service.ReloadPage(), m_clientService);
            return;
        }
        Reinitialize();
    }

    /// <summary>
    /// Registers the IFC configuration on the UI thread before reading the document summary of the
    /// current session.
    /// </summary>
    internal string GetSessionSummary()
    {
        UiDispatcher2.InvokeOnUiThread(RegisterIfcConfiguration, null);
        return GetSettingsStore().Document.GetSummary();
    }

    /// <summary>
    /// Groups the repository's disciplines by parent id and builds the tree from the entries whose
    /// parent is null.
    /// </summary>
    public List<PluginWeb_Folder> GetFolderTree()
    {
        ArgumentChecks.NotNull(GetProject(), StringPool.GetString(744420528), StringPool.GetString(744357903));
        List<ModelFilter> data = GetProject().GetSelection().GetRepository().GetDisciplines();
        return BuildPluginFolderHierarchy(data.ToLookup((ModelFilter filter) => filter.GetParentId()), null);
    }

    public virtual bool SupportsPreview()
    {
        return false;
    }

    public virtual PluginWeb_UploadSideBar GetSideBar()
    {
        return null;
    }

    /// <summary>
    /// Recursive step. Each call takes the children of parentId from the lookup, and a key missing
    /// from an ILookup yields an empty sequence, so leaf folders end the recursion with an empty
    /// Children list.
    /// </summary>
    private List<PluginWeb_Folder> BuildPluginFolderHierarchy(ILookup<LongId?, ModelFilter> logrev, LongId? parentId)
    {
        IEnumerable<ModelFilter> enumerable = logrev[parentId];
        List<PluginWeb_Folder> list = new List<PluginWeb_Folder>();
        foreach (ModelFilter item in enumerable)
        {
            PluginWeb_Folder pluginWeb_Folder = PluginWeb_Folder.CreatePluginFolderFromBoxFolder(item);
            pluginWeb_Folder.Children = BuildPluginFolderHierarchy(logrev, item.GetModelId());
            list.Add(pluginWeb_Folder);
        }
        return list;
    }

    /// <summary>
    /// Single-file form of AddFiles.
    /// </summary>
    public bool TryUpload(string fileGuid, LongId columnId, object newValue, bool skipUpdate = false)
    {
        return AddFiles(new List<string> { fileGuid }, columnId, newValue, skipUpdate);
    }

    /// <summary>
    /// Applies a new value from the plugin whose master id equals columnId to the listed files.
    /// GUIDs without a file are logged, and the matched files are still processed. Files the plugin
    /// accepts get OnFileAdded and are collected, while rejected ones are logged with the plugin's
    /// reason. Returns true when at least one file changed, and only the changed files are pushed
    /// to the page unless skipUpdate is set.
    /// </summary>
    public bool AddFiles(List<string> fileGuids, LongId columnId, object newValue, bool skipUpdate)
    {
        List<PluginWeb_File> list = GetSettingsStore().UploadFiles.Where((PluginWeb_File file) => fileGuids.Contains(file.NativeFileGuid)).ToList();
        if (list.Count != fileGuids.Count)
        {
            Logger.LogError(string.Format(StringPool.GetString(744357928), columnId, string.Join(StringPool.GetString(744358018), fileGuids)), null);
        }
        List<PluginWeb_File> updatedFiles = new List<PluginWeb_File>(fileGuids.Count);
        FilePluginBase plugin = GetSettingsStore().FindPlugin((FilePluginBase p) => (long)p.GetMasterId() == (long)columnId);
        if (plugin != null)
        {
            list.ForEach(delegate (PluginWeb_File file)
            {
                string editableReasonMessage = string.Empty;
                if (plugin.ProcessFile(this, file, newValue, ref editableReasonMessage))
                {
                    OnFileAdded(file, columnId, newValue);
                    updatedFiles.Add(file);
                    return;
                }
                Logger.LogInfo(string.Format(StringPool.GetString(744372475), plugin.GetPluginName(), file.NativeCadName, newValue, editableReasonMessage), null);
            });
            // The CanApplyToFiles result is only logged and does not change which files count as
            // updated.
            if (!plugin.CanApplyToFiles(this, updatedFiles))
            {
                Logger.LogInfo(string.Format(StringPool.GetString(744358074), plugin.GetPluginName(), list.Select((PluginWeb_File f) => f.NativeCadName).ToList()), null);
            }
        }
        else
        {
            Logger.LogError(string.Format(StringPool.GetString(744358143), columnId, newValue), null);
        }
        bool flag = updatedFiles.Count > 0;
        if (flag && !skipUpdate)
        {
            Logger.LogWarning(string.Format(StringPool.GetString(744358178), columnId, string.Join(StringPool.GetString(744358018), updatedFiles.Select((PluginWeb_File f) => f.NativeCadName)), newValue), null);
            UploadSelectedFilesInWeb(updatedFiles);
        }
        return flag;
    }

    /// <summary>
    /// Returns null for null input and when the repository call throws. The user id falls back to 0
    /// when the user or its id is missing.
    /// </summary>
    public ExportRequest GetFileTree(List<FileSource> projectPropertyIds)
    {
        if (projectPropertyIds == null)
        {
            return null;
        }
        try
        {
            IProjectRepository repository = GetProject().GetSelection().GetRepository();
            LongId userId = GetUser()?.UserId ?? (LongId)0L;
            return repository.GetRevisions(userId, projectPropertyIds);
        }
        catch (Exception ex)
        {
            Logger.LogFatal(StringPool.GetString(744358300), ex);
            return null;
        }
    }

    /// <summary>
    /// Recomputes a column's visibility from the matching plugin's IsApplicable and pushes it to
    /// the page only when it changed. A missing plugin or column falls through to the error log.
    /// </summary>
    public void UpdateColumnForHeader(LongId columnId)
    {
        FilePluginBase columnFromMasterId = GetSettingsStore().FindPlugin((FilePluginBase p) => (long)p.GetMasterId() == (long)columnId);
        if (columnFromMasterId != null)
        {
            PluginWeb_CustomColumn pluginWeb_CustomColumn = GetSettingsStore().GetPluginSettings().CustomColumns.Find((PluginWeb_CustomColumn pcc) => (long)pcc.PropertyDefinitionMasterId == (long)columnId);
            if (pluginWeb_CustomColumn != null)
            {
                bool flag = columnFromMasterId.IsApplicable(this);
                if (pluginWeb_CustomColumn.IsVisible != flag)
                {
                    pluginWeb_CustomColumn.IsVisible = flag;
                    InvokeUploadService(service => service.UpdateColumnVisibility(columnId, flag), m_clientService);
                    return;
                }
                Logger.LogInfo(StringPool.GetString(744358304) + columnFromMasterId.GetPluginName() + StringPool.GetString(744358388), null);
                return;
            }
        }
        Logger.LogError(string.Format(StringPool.GetString(744361483), columnId, columnFromMasterId?.GetPluginName()), null);
    }

    /// <summary>
    /// Sets the visibility explicitly. When a batch-capable plugin's column is being shown, the
    /// file values are refreshed from its source and pushed to the page before the column appears.
    /// Missing or already-matching columns only log.
    /// </summary>
    public void UpdateColumnForHeader(LongId propertyMasterId, bool newStatus)
    {
        PluginWeb_CustomColumn pluginWeb_CustomColumn = GetSettingsStore().GetPluginSettings().CustomColumns.Find((PluginWeb_CustomColumn pcc) => (long)pcc.PropertyDefinitionMasterId == (long)propertyMasterId);
        if (pluginWeb_CustomColumn == null)
        {
            Logger.LogInfo(string.Format(StringPool.GetString(744361597), propertyMasterId), null);
            return;
        }
        if (pluginWeb_CustomColumn.IsVisible == newStatus)
        {
            Logger.LogInfo(string.Format(StringPool.GetString(744361637), propertyMasterId), null);
            return;
        }
        FilePluginBase plugin = GetSettingsStore().FindPlugin((FilePluginBase p) => (long)p.GetMasterId() == (long)propertyMasterId);
        if (plugin != null && plugin.SupportsBatch() && newStatus)
        {
            plugin.UpdateWebFilesWithSource(this, GetSettingsStore().UploadFiles);
            UploadSelectedFilesInWeb(GetSettingsStore().UploadFiles);
        }
        pluginWeb_CustomColumn.IsVisible = newStatus;
        InvokeUploadService(service => service.UpdateColumnVisibility(propertyMasterId, newStatus), m_clientService);
        Logger.LogInfo(string.Format(StringPool.GetString(744361741), propertyMasterId, newStatus), null);
    }

    /// <summary>
    /// Updates each matching column without a per-column push, then sends one file refresh and one
    /// visibility update for the whole id list. When no id matches, it only logs.
    /// </summary>
    public void SetColumnsVisibility(List<LongId> propertiesMasterIds, bool newStatus)
    {
        List<PluginWeb_CustomColumn> list = GetSettingsStore().GetPluginSettings().CustomColumns.Where((PluginWeb_CustomColumn pcc) => propertiesMasterIds.Contains(pcc.PropertyDefinitionMasterId)).ToList();
        if (!list.Any())
        {
            Logger.LogInfo(string.Format(StringPool.GetString(744361820), propertiesMasterIds.Count), null);
            return;
        }
        foreach (PluginWeb_CustomColumn property in list)
        {
            UpdateColumnPropertyForHeader(property, newStatus);
        }
        UploadSelectedFilesInWeb(GetSettingsStore().UploadFiles);
        InvokeUploadService(service => service.UpdateVisibilityForColumns(propertiesMasterIds, newStatus), m_clientService);
    }

    /// <summary>
    /// Per-column step for SetColumnsVisibility. Columns already in the requested state are left
    /// alone, and batch-capable plugins refresh file values only when the column is being shown.
    /// </summary>
    private void UpdateColumnPropertyForHeader(PluginWeb_CustomColumn property, bool newStatus)
    {
        if (property.IsVisible == newStatus)
        {
            Logger.LogInfo(string.Format(StringPool.GetString(744361637), property.PropertyDefinitionMasterId), null);
            return;
        }
        property.IsVisible = newStatus;
        FilePluginBase columnFromMasterId = GetSettingsStore().FindPlugin((FilePluginBase p) => (long)p.GetMasterId() == (long)property.PropertyDefinitionMasterId);
        if (columnFromMasterId != null && columnFromMasterId.SupportsBatch() && newStatus)
        {
            columnFromMasterId.UpdateWebFilesWithSource(this, GetSettingsStore().UploadFiles);
        }
        Logger.LogInfo(string.Format(StringPool.GetString(744361741), property.PropertyDefinitionMasterId, newStatus), null);
    }

    /// <summary>
    /// Recomputes IsEditable and EditableReason for each listed property on every file that has it.
    /// An id without a plugin returns at once, so later ids are skipped and the page is not
    /// refreshed.
    /// </summary>
    public void UpdateEditableProperties(List<LongId> propertyIds, bool skipUpdate)
    {
        if (propertyIds.Count <= 0)
        {
            return;
        }
        foreach (LongId propertyId in propertyIds)
        {
            FilePluginBase plugin = GetSettingsStore().FindPlugin((FilePluginBase p) => (long)p.GetMasterId() == (long)propertyId);
            if (plugin == null)
            {
                return;
            }
            foreach (PluginWeb_File file in GetSettingsStore().UploadFiles)
            {
                PluginWeb_Property property = file.GetPropertyIfExists(propertyId);
                if (property != null)
                {
                    string editableReason;
                    property.IsEditable = plugin.CheckEditable(this, file, out editableReason);
                    property.EditableReason = editableReason;
                }
            }
        }
        Logger.LogInfo(StringPool.GetString(744361859), null);
        if (!skipUpdate)
        {
            UploadSelectedFilesInWeb(GetSettingsStore().UploadFiles);
        }
    }

    /// <summary>
    /// Only negative property ids are processed, so for [-5, 3] the 3 is skipped. A negative id
    /// without a plugin returns at once, skipping later ids and the page refresh. Files lacking the
    /// property are logged at debug level.
    /// </summary>
    public void UpdateProperties(List<LongId> propertyIds, bool skipUpdate)
    {
        foreach (LongId propertyId in propertyIds)
        {
            if ((long)propertyId >= 0L)
            {
                continue;
            }
            FilePluginBase plugin = GetSettingsStore().FindPlugin((FilePluginBase p) => (long)p.GetMasterId() == (long)propertyId);
            if (plugin == null)
            {
                Logger.LogDebug(string.Format(StringPool.GetString(744361937), propertyId), null);
                return;
            }
            foreach (PluginWeb_File file in GetSettingsStore().UploadFiles)
            {
                PluginWeb_Property pluginWeb_Property = file.GetPropertyIfExists(propertyId);
                if (pluginWeb_Property == null)
                {
                    Logger.LogDebug(string.Format(StringPool.GetString(744360980), file.NativeFileGuid, propertyId), null);
                }
                else
                {
                    plugin.OnPropertyApplied(file, pluginWeb_Property);
                }
            }
        }
        Logger.LogInfo(StringPool.GetString(744361859), null);
        if (!skipUpdate)
        {
            UploadSelectedFilesInWeb(GetSettingsStore().UploadFiles);
        }
    }

    /// <summary>
    /// Returns an empty string when the file or the plugin is missing, and otherwise the plugin's
    /// required value for the file.
    /// </summary>
    public string GetPropertyValue(string fileNativeGuid, LongId columnId)
    {
        PluginWeb_File file = GetSettingsStore().GetFile(fileNativeGuid);
        if (file == null)
        {
            Logger.LogDebug(StringPool.GetString(744361003) + fileNativeGuid, null);
            return string.Empty;
        }
        FilePluginBase plugin = GetSettingsStore().FindPlugin((FilePluginBase p) => (long)p.GetMasterId() == (long)columnId);
        if (plugin == null)
        {
            Logger.LogDebug(string.Format(StringPool.GetString(744360980), fileNativeGuid, columnId), null);
            return string.Empty;
        }
        return plugin.GetRequiredValue(file);
    }

    /// <summary>
    /// Builds one id-value pair per property of the file. The plugin value is used when a plugin
    /// exists, and the stored text otherwise, with empty text when none is stored. An unknown file
    /// yields an empty list.
    /// </summary>
    public List<KeyValueRpc_IdString> GetPropertyValues(string fileNativeGuid)
    {
        List<KeyValueRpc_IdString> list = new List<KeyValueRpc_IdString>();
        PluginWeb_File file = GetSettingsStore().GetFile(fileNativeGuid);
        if (file == null)
        {
            Logger.LogDebug(StringPool.GetString(744361040) + fileNativeGuid, null);
            return list;
        }
        file.Properties.Select((PluginWeb_Property p) => p.PropertyDefinitionMasterID).ToList().ForEach(delegate (LongId propertyId)
        {
            FilePluginBase plugin = GetSettingsStore().FindPlugin((FilePluginBase p) => (long)p.GetMasterId() == (long)propertyId);
            string value = string.Empty;
            if (plugin != null)
            {
                value = plugin.GetRequiredValue(file);
            }
            else
            {
                value = file.GetPropertyIfExists(propertyId)?.TextValue ?? string.Empty;
            }
            list.Add(new KeyValueRpc_IdString(propertyId, value));
        });
        return list;
    }

    /// <summary>
    /// The preview data is the cached drawing for the file's native GUID.
    /// </summary>
    private PluginWeb_FilePreview GetPdfPreview(PluginWeb_File file)
    {
        return new PluginWeb_FilePreview
        {
            Data = GetCache().GetDrawing(file.NativeFileGuid)
        };
    }

    private PluginWeb_FilePreview GetModelPreview()
    {
        return new PluginWeb_FilePreview();
    }

    /// <summary>
    /// Starts from the common file info and adds the drawing version only when the cache returns a
    /// non-blank value.
    /// </summary>
    private List<KeyValueStringString> GetPdfFileProperties(PluginWeb_File file)
    {
        Logger.LogDebug(StringPool.GetString(744361065) + file.FileName, null);
        List<KeyValueStringString> cadFileBaseInfo = GetCadFileBaseInfo(file);
        Logger.LogDebug(StringPool.GetString(744361141) + file.FileName, null);
        Logger.LogDebug(StringPool.GetString(744361155) + file.NativeFileGuid, null);
        string drawingVersion = GetCache().GetDrawingVersion(file.NativeFileGuid);
        if (!string.IsNullOrWhiteSpace(drawingVersion))
        {
            Logger.LogDebug(StringPool.GetString(744361239) + drawingVersion, null);
            cadFileBaseInfo.Add(new KeyValueStringString(CommandFactory.DrawingVersionLabel.Localize(), drawingVersion));
        }
        Logger.LogDebug(string.Format(StringPool.GetString(744361216), cadFileBaseInfo.Count), null);
        return cadFileBaseInfo;
    }

    /// <summary>
    /// Adds the rooms count only when it is above 0. IFC files also get the property with master id
    /// -998 when present. When model info exists, its string is rebuilt before being read.
    /// </summary>
    private List<KeyValueStringString> GetModelFileProperties(PluginWeb_File file)
    {
        List<KeyValueStringString> cadFileBaseInfo = GetCadFileBaseInfo(file);
        if (file.RoomsExport.Value > 0)
        {
            int export = file.RoomsExport.Value;
            cadFileBaseInfo.Add(new KeyValueStringString(CommandFactory.RoomsLabel.Localize(), export.ToString()));
        }
        if (file.FileAssetType == ResourceKind.IFC)
        {
            PluginWeb_Property pluginWeb_Property = file.Properties.Find((PluginWeb_Property x) => (long)x.PropertyDefinitionMasterID == -998L);
            if (pluginWeb_Property != null)
            {
                cadFileBaseInfo.Add(new KeyValueStringString(StringPool.GetString(744361299), pluginWeb_Property.TextValue));
            }
        }
        if (GetSettingsStore() != null && GetSettingsStore().ModelInfo != null)
        {
            GetSettingsStore().ModelInfo.BuildModelInfoString();
            KeyValueStringString item = new KeyValueStringString(CommandFactory.Texts.Localize(), GetSettingsStore().ModelInfo.GetModelInfoString());
            cadFileBaseInfo.Add(item);
        }
        return cadFileBaseInfo;
    }

    /// <summary>
    /// The upload date is empty when blank, and the version is null for unauthenticated users.
    /// </summary>
    private List<KeyValueStringString> GetCadFileBaseInfo(PluginWeb_File file)
    {
        List<KeyValueStringString> list = new List<KeyValueStringString>();
        list.Add(new KeyValueStringString(CommandFactory.FileNameLabel.Localize(), file.NativeCadName));
        list.Add(new KeyValueStringString(CommandFactory.UploadDateLabel.Localize(), (!string.IsNullOrWhiteSpace(file.LastUpload)) ? file.LastUpload : string.Empty));
        list.Add(new KeyValueStringString(CommandFactory.FileVersionLabel.Localize(), GetUser().IsAuthenticated() ? file.BoxData.Version : null));
        return list;
    }

    /// <summary>
    /// Replaces the file's preview selection that has the same id. For room export, the rooms entry
    /// keeps its count and takes the new selected flag. Unknown files or selection ids are only
    /// logged, and only this file is pushed to the page.
    /// </summary>
    public void UpdatePreviewSelection(string nativeFileGuid, PluginWeb_PreviewSelection previewSelection)
    {
        PluginWeb_File pluginWeb_File = GetSettingsStore().UploadFiles.FirstOrDefault((PluginWeb_File x) => x.NativeFileGuid == nativeFileGuid);
        if (pluginWeb_File == null)
        {
            Logger.LogError(string.Format(StringPool.GetString(744361343), nativeFileGuid, previewSelection.Id), null);
            return;
        }
        int index = pluginWeb_File.PreviewSelections.FindIndex((PluginWeb_PreviewSelection pps) => pps.Id == previewSelection.Id);
        if (index < 0)
        {
            Logger.LogError(string.Format(StringPool.GetString(744361399), nativeFileGuid, previewSelection.Id), null);
            return;
        }
        pluginWeb_File.PreviewSelections[index] = previewSelection;
        if (previewSelection.Id == ExportKind.RoomExport)
        {
            pluginWeb_File.RoomsExport = new KeyValueBooleanNumber(previewSelection.Selected, pluginWeb_File.RoomsExport.Value);
        }
        UploadSelectedFilesInWeb(new List<PluginWeb_File> { pluginWeb_File });
    }

    /// <summary>
    /// Called by AddFiles for each file a plugin accepted. The default does nothing.
    /// </summary>
    public virtual void OnFileAdded(PluginWeb_File file, LongId columnId, object newValue)
    {
    }

    public virtual void OnFileRemoved(PluginWeb_File file)
    {
    }

    /// <summary>
    /// Does nothing for an empty list. Otherwise it publishes a warning built from the header and
    /// each non-empty error message, each followed by a separator, with the width limited to 680.
    /// </summary>
    private static void ShowValidationTip(List<Tuple<ValidationFailure, PluginSettings4>> validationFilesWithFailuresTuple)
    {
        if (validationFilesWithFailuresTuple.Count <= 0)
        {
            return;
        }
        MessageButton messageButton = default(MessageButton);
        messageButton.SetTooltip(CommandFactory.ValidationErrorsTitle.Localize());
        messageButton.SetRole(MessageBoxIcon.Warning);
        StringBuilder stringBuilder = new StringBuilder();
        string value = CommandFactory.ValidationErrorsHeader.Localize();
        stringBuilder.Append(StringPool.GetString(744416922) + value + StringPool.GetString(744416922));
        foreach (Tuple<ValidationFailure, PluginSettings4> item in validationFilesWithFailuresTuple)
        {
            ValidationFailure failure = item.Item1;
            if (!string.IsNullOrEmpty(failure.ErrorMessage))
            {
                string line = failure.ErrorMessage + StringPool.GetString(744416922);
                stringBuilder.Append(line);
            }
        }
        messageButton.SetHint(stringBuilder.ToString());
        messageButton.SetMaxWidth(680);
        ValidationFormatter.Publish(messageButton);
    }

    public virtual void OnDispose()
    {
    }

    /// <summary>
    /// Needs a settings store with a frame and a loaded project. The revision is found from the
    /// frame's OffsetY and total.
    /// </summary>
    public static bool IsSharedFile(UploadPluginBase plugin)
    {
        long offsetY = plugin.GetSettingsStore().Frame.OffsetY;
        long total = plugin.GetSettingsStore().Frame.GetTotal();
        return plugin.GetProject().GetSelection().GetProjectApi().GetRevision(offsetY, total).IsCompatible();
    }

    private void OnDispatcherMessage(string message, MessageDispatcher.NotificationKind kind, int code)
    {
        OnHostEvent(message, kind, code);
    }

    /// <summary>
    /// Registers the IFC configuration provider's drawing request with the service host.
    /// GetSessionSummary calls this on the UI thread.
    /// </summary>
    private void RegisterIfcConfiguration()
    {
        IfcConfigurationProvider provider = new IfcConfigurationProvider(this);
        DrawingRequest request = provider.GetInfo();
        IServiceClient client = GetServiceHost().RegisterCommands<DrawingRequest>(request);
        GetServiceHost().Register(client);
    }
}
