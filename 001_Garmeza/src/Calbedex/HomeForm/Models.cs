/*
 * Drives an upload page shown in a web view. It moves files, their properties and table columns
 * between a per-session component context and the client page. The context starts as a default
 * from OnCreated. CanClose then builds an import result and a fresh context, runs selection,
 * loading, mapping, level sync and placement on it, and stores the context only when every step
 * passes. GetUploadComponentInfo turns the stored context into the layout and file lists for the
 * page. Later client calls edit files, properties and columns through handlers looked up by
 * property definition id, then push the changed files back. UploadSelectedFiles validates the
 * chosen files, starts the export and raises the completed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using FluentValidation.Results;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.RPC.Commands;
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Upload.RPC.ClientServices;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using TalbeZa.Core.SharedCommands;

/// <summary>
/// Subclasses must supply the web view through CreateClientTarget. They may override the virtual
/// hooks (CreateUploadContext, ValidateFiles, CanContinue, SelectPlacement, CreateLayoutBuilder,
/// RunFileValidators and the On* callbacks) to change how the base flow gates, validates or reacts.
/// </summary>
public abstract class UploadPluginBase : ComponentHostBase, IUploadController, IUploadSession, IDisposable
{
    /// <summary>
    /// Import result built by ImportResult.Create in CanClose and replaced on every CanClose call,
    /// whether or not the rest of CanClose succeeds. It is null until then. Groups, documents,
    /// attachments and collection failures are read from it.
    /// </summary>
    private ImportResult uploadState;

    /// <summary>
    /// Starts as the default context from OnCreated. CanClose and ReloadFromServer replace it only
    /// after preparation and CanContinue succeed, so a half-prepared context is never stored here.
    /// </summary>
    private ComponentContext uploadContext;

    /// <summary>
    /// Set once in the constructor from the provider. ResolveService and the preview and
    /// drawing-data reads go through its gateway.
    /// </summary>
    private DataGateway dataGateway;

    /// <summary>
    /// Created in OnAttached around HandleNotice, so notices raised through it end up in
    /// OnOperationCompleted and are sent to the client.
    /// </summary>
    private Notifier notifier;

    /// <summary>
    /// The upload command set built in CreateContext. CollectServices adds this same instance
    /// again, so CreateContext has to have run first for it to be set.
    /// </summary>
    private UploadServiceCommands uploadCommands;

    /// <summary>
    /// Web view returned by CreateClientTarget during CreateContext. Every push to the page goes
    /// here, and it is also the fallback when the context's current plugin is not registered.
    /// </summary>
    private IWebViewHost2 clientTarget;

    /// <summary>
    /// Builds the page layout from the collected handlers and resolves button ids for
    /// RunUploadSafely.
    /// </summary>
    protected readonly UploadLayoutBuilder layoutBuilder;

    /// <summary>
    /// Backing delegate for the completed event. It is changed only through the compare-and-swap
    /// loops below and is raised at the end of a successful UploadSelectedFiles.
    /// </summary>
    private System.EventHandler onExportSuccessEvent;

    /// <summary>
    /// Called once by each CreateContext call. The returned view becomes clientTarget.
    /// </summary>
    protected abstract IWebViewHost2 CreateClientTarget();

    /// <summary>
    /// The gateway is stored before the null guard so the guard checks the stored value through the
    /// getter. layoutBuilder is readonly and can only be assigned here.
    /// </summary>
    protected UploadPluginBase(IPluginDataProvider provider)
    {
        SetUploadSession(new DataGateway(provider));
        layoutBuilder = new UploadLayoutBuilder();
        ArgumentGuards.ThrowIfNull(GetUploadSession(), ResourceStrings.LookupString(-337317367), ResourceStrings.LookupString(-337317259));
    }

    /// <summary>
    /// Returns the import result, which is null until CanClose has run.
    /// </summary>
    public ImportResult GetUploadState()
    {
        return uploadState;
    }

    private void SetUploadState(ImportResult value)
    {
        uploadState = value;
    }

    /// <summary>
    /// Returns the component context that most methods below read. OnCreated sets it, so it is
    /// non-null once the component is created.
    /// </summary>
    public ComponentContext GetUploadState2()
    {
        return uploadContext;
    }

    internal void SetUploadContext(ComponentContext value)
    {
        uploadContext = value;
    }

    public DataGateway GetUploadSession()
    {
        return dataGateway;
    }

    private void SetUploadSession(DataGateway value)
    {
        dataGateway = value;
    }

    public Notifier GetUploadResult()
    {
        return notifier;
    }

    private void SetUploadResult(Notifier value)
    {
        notifier = value;
    }

    /// <summary>
    /// Creating a context here means client calls that arrive before CanClose still find a context
    /// rather than null.
    /// </summary>
    protected override void OnCreated()
    {
        InitializeContext();
    }

    /// <summary>
    /// Routes an action to the upload client service of the given web view through ApplyToPlugin.
    /// The overload below does the same for the base client service.
    /// </summary>
    private void InvokeOnClient(Action<UploadClientService> action, IWebViewHost2 target)
    {
        GetContext().ApplyToPlugin(target, action);
    }

    private void InvokeOnBaseClient(Action<BaseClientService> action, IWebViewHost2 target)
    {
        GetContext().ApplyToPlugin(target, action);
    }

    /// <summary>
    /// Factory used by OnCreated, CanClose and ReloadFromServer. Each call yields a new context, so
    /// a failed preparation leaves the stored one untouched.
    /// </summary>
    protected virtual ComponentContext CreateUploadContext()
    {
        return new ComponentContext();
    }

    /// <summary>
    /// Adds a handler without a lock. It reads the current delegate, builds the combined one and
    /// swaps it in only if the field still holds what was read; otherwise it retries with the newer
    /// value. If two threads subscribe at once, one swap fails, that thread re-reads a delegate
    /// that already holds the other handler, and both handlers survive.
    /// </summary>
    public void SubscribeCompleted(System.EventHandler value)
    {
        System.EventHandler onExportSuccessEventHandler = onExportSuccessEvent;
        System.EventHandler previous;
        do
        {
            previous = onExportSuccessEventHandler;
            System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(previous, value);
            // CompareExchange returns the value the field held before the call. It equals previous
            // only when the swap took place, which ends the loop.
            onExportSuccessEventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref onExportSuccessEvent, combined, previous);
        }
        while ((object)onExportSuccessEventHandler != previous);
    }

    /// <summary>
    /// Same swap loop as SubscribeCompleted. Delegate.Remove drops the last occurrence of the
    /// handler and leaves the delegate unchanged when the handler is absent, so unsubscribing twice
    /// is harmless.
    /// </summary>
    public void UnsubscribeCompleted(System.EventHandler value)
    {
        System.EventHandler onExportSuccessEventHandler = onExportSuccessEvent;
        System.EventHandler previous;
        do
        {
            previous = onExportSuccessEventHandler;
            System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(previous, value);
            onExportSuccessEventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref onExportSuccessEvent, remaining, previous);
        }
        while ((object)onExportSuccessEventHandler != previous);
    }

    /// <summary>
    /// Proceeds with the export.
    /// </summary>
    /// <param name="fileList">The file list.</param>
    /// <param name="exportSettings">The export settings.</param>
    internal void UploadSelectedFiles(List<string> fileList, PluginWeb_UploadExportSettings exportSettings)
    {
        // Logs how many guids the client asked to export before they are matched against the
        // context's files.
        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337317215), fileList.Count), null);

        // Get the file list from the collection, but only if the guid is part of the selected files params
        var files = GetUploadState2().FilesUpload.Where(x => fileList.Contains(x.NativeFileGuid)).ToList();

        // Any mismatch blocks the export. For example, three requested guids of which only two are
        // in FilesUpload give counts 3 and 2, so a failure result is sent and nothing starts. A
        // guid repeated in fileList matches one file and also fails this check.
        if (fileList.Count != files.Count)
        {
            HandleErrorInExportSettings(fileList, files);
            return;
        }

        // CheckFilesAreValid has already sent its own failure result to the page, so the method
        // only stops here.
        if (!CheckFilesAreValid(files))
        {
            return;
        }

        // Settings are handled before the export starts. StartExport then receives the files in
        // FilesUpload order, not in request order, together with the settings' log message.
        exportSettings.HandleSettings();

        GetUploadState2().StartExport(files, exportSettings.LogMessage);
        // Raised synchronously after StartExport returns, with this instance as sender. With no
        // subscribers the null-conditional call does nothing.
        onExportSuccessEvent?.Invoke(this, System.EventArgs.Empty);
    }

    /// <summary>
    /// Logs both counts with null-tolerant access, then tells the page the upload failed with no
    /// file or property detail.
    /// </summary>
    private void HandleErrorInExportSettings(List<string> fileList, List<PluginWeb_File> files)
    {
        Logger.LogError(string.Format(ResourceStrings.LookupString(-337317139), fileList?.Count, files?.Count), null);

        SendExportResult(ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.UploadFailed, false, string.Empty));
    }

    /// <summary>
    /// Casts the gateway through object so any gateway type can be requested. A mismatched T fails
    /// at runtime with an InvalidCastException rather than at compile time.
    /// </summary>
    protected T ResolveService<T>() where T : IPluginDataProvider
    {
        return (T)(object)GetUploadSession().GetGateway();
    }

    /// <summary>
    /// Last gate of CheckFilesAreValid, reached only after the built-in checks pass. The default
    /// accepts everything.
    /// </summary>
    protected virtual bool ValidateFiles(List<PluginWeb_File> fileList)
    {
        return true;
    }

    /// <summary>
    /// Check if all the files are good for upload.
    /// </summary>
    protected bool CheckFilesAreValid(List<PluginWeb_File> fileList)
    {
        if (fileList == null || fileList.Count <= 0)
        {
            SendExportResult(ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.NoFilesSelected, false, string.Empty));
            return false;
        }

        // ValidateEach yields one result per file. HasFailures decides whether any of them failed.
        var results = ValidationExtensions.ValidateEach(new PluginWebFileValidator3(), fileList);
        if (ValidationExtensions.HasFailures(results))
        {
            // UploadFailed heads the aggregated message, and per-file messages without a property
            // target are appended after it.
            var errorList = new List<MessageCatalog.IMessage>() { MessageCatalog.UploadFailed };
            foreach (var result in results)
            {
                var propName = string.Empty;
                // propName is filled by reference when a file name could be taken out of an error
                // message. The returned dictionary maps each found key to its cleaned message.
                var validationErrors = HandleValidationError(result, ref propName);

                // All cleaned messages for one file are joined with the separator from the
                // resource table into a single text.
                var plainError = new MessageCatalog.FormattedMessage(string.Join(ResourceStrings.LookupString(-337367624), validationErrors.Values), Array.Empty<object>());

                // A file whose errors named a target gets its own result carrying the per-property
                // dictionary. Otherwise its joined text joins the summary, unless
                // ValidationReporter treats it as true text.
                if (!string.IsNullOrEmpty(propName))
                {
                    SendExportResult(ExportResult.CreateWithProperties(ExportStatus.FAILED, plainError, validationErrors, true, propName));
                }
                else if (!ValidationReporter.IsTrueText(plainError.GetText()))
                {
                    errorList.Add(plainError);
                }
            }
            // The summary is sent after the loop even when every file was reported on its own. For
            // example, two failing files, one with a name found and one without, produce one
            // per-property result plus a summary holding UploadFailed and the second file's text.
            SendExportResult(ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.FromItemList(errorList), false, string.Empty));

            return false;
        }

        // The own checks only run when the project summary's GetAnimate flag is set. IsSameVersion
        // reads the context's Query, which must be non-null here.
        if (IsSameVersion(this))
        {
            var resultsCreateOftenSame = RunFileValidators(fileList);
            if (ValidationExtensions.HasFailures(resultsCreateOftenSame))
            {
                // OwnCheckFailed heads the list, and every error of every result is appended as
                // its own message in result order.
                var errorList = new List<MessageCatalog.IMessage>();
                errorList.Add(MessageCatalog.OwnCheckFailed);

                foreach (var result in resultsCreateOftenSame)
                {
                    foreach (var error in result.Errors)
                    {
                        errorList.Add(new MessageCatalog.FormattedMessage(error.ErrorMessage, Array.Empty<object>()));
                    }
                }
                SendExportResult(ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.FromItemList(errorList), false, string.Empty));
                return false;
            }
        }
        // The subclass hook has the final say once the built-in checks pass.
        return ValidateFiles(fileList);
    }

    /// <summary>
    /// Handles the validation errors.
    /// </summary>
    /// <param name="result">The validation result.</param>
    /// <param name="filename">The file filename passed in as a reference.</param>
    /// <returns>Returns a dictionary with the property id as the key, and the error message as the value</returns>
    private Dictionary<string, string> HandleValidationError(ValidationResult result, ref string filename)
    {
        var foundKey = string.Empty;
        var errorData = new Dictionary<string, string>();

        foreach (var error in result.Errors)
        {
            var errorMessage = SystemHelpers.TryRemoveGroup(SystemHelpers.TryRemoveMatch(error.ErrorMessage, ref filename), ref foundKey);

            if (!string.IsNullOrEmpty(foundKey))
            {
                // Assigning by index means a later error with the same key replaces the earlier
                // message instead of throwing.
                errorData[foundKey] = errorMessage;
            }
        }
        return errorData;
    }

    /// <summary>
    /// Builds a rule set from the model-upload items of the program link and the current context.
    /// It then validates every level copy that HierarchyBuilder places in scope for the context,
    /// the import result and the files being exported.
    /// </summary>
    public virtual List<ValidationResult> RunFileValidators(List<PluginWeb_File> fileList)
    {
        var validator = new ItemValidationRules(ComparisonReports.BuildModelUpload(GetSessionView().GetSessionModel().ProgramLink(), GetUploadState2()).GetItems());

        // Only level copies in scope for this selection are validated, so out-of-scope levels
        // cannot block the export.
        var models = LevelMappingSync.GetLevelCopies(GetUploadState2())
            .Where(it => HierarchyBuilder.IsInScope(it, GetUploadState2(), GetUploadState(), fileList))
            .ToList();
        return ValidationExtensions.ValidateEach(validator, models);
    }

    /// <summary>
    /// Triggered when a preview is requested.
    /// </summary>
    /// <param name="fileGuid">The guid of the file to be previewed.</param>
    public PluginWeb_FilePreview GetFilePreview(string fileGuid)
    {
        var file = GetUploadState2().FindFileFromGuid(fileGuid);
        var result = new PluginWeb_FilePreview();

        if (file == null)
        {
            // not found
            return result;
        }

        switch (file.FileAssetType)
        {
            case ViewKind.View:
            case ViewKind.Drawing:
                return GetDrawingPreview(file);
            case ViewKind.Model:
            case ViewKind.IFC:
                return GetModelPreview();
            case ViewKind.None:
                return result;
            default:
                throw new ArgumentOutOfRangeException(string.Format(ResourceStrings.LookupString(-337326807), file.FileAssetType, fileGuid));
        }
    }

    /// <summary>
    /// Triggered when the file data is requested.
    /// </summary>
    /// <param name="fileGuid">The guid of the file data requested.</param>
    public List<KeyValueStringString> GetFileDetails(string fileGuid)
    {
        Logger.LogTrace(ResourceStrings.LookupString(-337326726) + fileGuid, null);

        var file = GetUploadState2().FindFileFromGuid(fileGuid);
        if (file == null)
        {
            // not found
            return new List<KeyValueStringString>();
        }

        Logger.LogTrace(ResourceStrings.LookupString(-337326754) + file.FileName, null);

        switch (file.FileAssetType)
        {
            case ViewKind.View:
            case ViewKind.Drawing:
                return GetDrawingFileProperties(file);

            case ViewKind.Model:
            case ViewKind.IFC:
                return GetModelFileProperties(file);

            case ViewKind.None:
                return new List<KeyValueStringString>();
            default:
                throw new ArgumentOutOfRangeException(string.Format(ResourceStrings.LookupString(-337326807), file.FileAssetType, fileGuid));
        }
    }

    /// <summary>
    /// Builds a document of type T through a parameterless constructor, which Activator may call
    /// even when it is non-public because of the true argument. It then runs a chain of gates. Each
    /// failing gate disables the document and returns it early, and only the CAD validation gate
    /// also fills the out message. Callers therefore always get a document and a non-null message.
    /// </summary>
    internal T CreateAndPopulate<T>(out MessageCatalog.FormattedMessage message) where T : PluginDocument
    {
        var document = (T)Activator.CreateInstance(typeof(T), true);
        message = new MessageCatalog.FormattedMessage(string.Empty, Array.Empty<object>());

        // Enabled only when there is a selection with at least one entry. Without one the document
        // returns disabled and no further checks run.
        var enabled = GetUploadState2().HasSelection && GetUploadState2().Selection.Count > 0;
        document.SetEnabled(enabled);
        if (!enabled)
        {
            return document;
        }

        if (GetSessionView() == null)
        {
            Logger.LogFatal(ResourceStrings.LookupString(-337326776), null);
            document.SetEnabled(false);
            return document;
        }

        // Stays null when history is off, and is then passed as null to Populate.
        IFlagsHolder flags = null;
        if (GetOptions().GetKeepHistory())
        {
            flags = GetSessionView().GetSessionModel().SessionEvent().GetFlags(GetOptions().Revision);
            var folderId = GetOptions().Kind;
            // A null Kind becomes folder id 0 for the filter provider. Flags that fail this filter
            // disable the document.
            if (!new IdFilterProvider(folderId ?? (LongId)0L).Validate(flags).IsValid)
            {
                Logger.LogFatal(ResourceStrings.LookupString(-337326605), null);
                document.SetEnabled(false);
                return document;
            }
        }

        // The project summary is requested with the context query's Take and total count. A null
        // summary disables the document.
        var settings = GetSessionView()?.GetSessionModel().ProgramLink().GetProjectSummary(GetUploadState2().Query.Take, GetUploadState2().Query.GetTotalCount());
        if (settings == null)
        {
            Logger.LogFatal(ResourceStrings.LookupString(-337327049), null);
            document.SetEnabled(false);
            return document;
        }

        // The native CAD validator checks the whole context. Its message is logged only when it is
        // not empty, but it is returned to the caller either way.
        var validation = new NativeCadFileValidator().Validate(GetUploadState2());
        if (!validation.IsValid)
        {
            Logger.LogFatal(ResourceStrings.LookupString(-337326989), null);
            message = new MessageCatalog.FormattedMessage(ValidationReporter.GetValidationMessage(validation), Array.Empty<object>());
            if (!message.IsEmpty())
            {
                Logger.LogError(message.GetText(), null);
            }
            document.SetEnabled(false);
            return document;
        }

        // The payload builder is stored on the context before Populate receives that context. A
        // null Kind again becomes folder id 0.
        GetUploadState2().PayloadBuilder = new ExportJob2(GetSessionView().GetSessionModel().SessionEvent(), GetOptions().Kind ?? (LongId)0L, GetOptions().Revision);
        document.Populate(GetUploadState2(), GetSessionView(), GetUploadState(), settings, flags);
        return document;
    }

    protected override void OnViewChanged(ModelChangedEventArgs e)
    {
        base.OnViewChanged(e);
    }

    /// <summary>
    /// Sealed so every subclass gets the same three service sets: shared web view commands with a
    /// fresh ValueNotifier, session commands, and the upload commands. The upload commands are kept
    /// in a field so CollectServices can hand out the same instance.
    /// </summary>
    protected sealed override ExportContext CreateContext()
    {
        var context = default(ExportContext);
        // clientTarget is taken from the subclass here, so client pushes need CreateContext to
        // have run first.
        clientTarget = CreateClientTarget();
        context.View = clientTarget;

        var services = new List<ServiceCommands>();
        var sharedCommands = new WebViewSharedCommands();
        sharedCommands.WebViewSharedCommandsBehaviour = new ValueNotifier();
        services.Add(sharedCommands);
        services.Add(new SessionCommands());
        uploadCommands = new UploadServiceCommands(this);
        services.Add(uploadCommands);
        context.Services = services;
        return context;
    }

    /// <summary>
    /// Notices raised through this notifier reach HandleNotice, which forwards them to
    /// OnOperationCompleted and on to the page.
    /// </summary>
    protected override void OnAttached()
    {
        SetUploadResult(new Notifier(HandleNotice));
    }

    /// <summary>
    /// Returns false when the button id is unknown or the click throws. The click runs through
    /// ThreadingHelper.InvokeOnContext, and any exception it raises is turned into an error dialog
    /// and a log entry. True only means the click returned without an exception.
    /// </summary>
    public bool RunUploadSafely(string buttonId, List<string> fileGuids)
    {
        var button = layoutBuilder.FindButton(buttonId);
        if (button == null)
        {
            Logger.LogError(ResourceStrings.LookupString(-337327037) + buttonId + ResourceStrings.LookupString(-337326957), null);
            return false;
        }

        try
        {
            ThreadingHelper.InvokeOnContext(() => { button.OnCustomButtonClicked(this, fileGuids); }, null);
            return true;
        }
        catch (Exception ex)
        {
            var okButton = new MessageBoxCommands.MessageBoxButtonSpec();
            okButton.ButtonType2 = MessageBoxCommands.ButtonType2.Primary;
            okButton.Text = MessageCatalog.OkButton.ToPlainText();
            // The OK button and the dialog both get empty callbacks, so closing the dialog does
            // nothing further.
            okButton.Callback = () => { };
            MessageBoxHelper.ShowMessage(MessageCatalog.ActionFailedTitle.ToPlainText(), MessageCatalog.ActionFailedMessage.ToPlainText(), MessageBoxCommands.MessageBoxIcon.Error, () => { }, new[] { okButton });
            Logger.LogError(ResourceStrings.LookupString(-337326886) + buttonId, ex);
            return false;
        }
    }

    private void InitializeContext()
    {
        SetUploadContext(CreateUploadContext());
    }

    /// <summary>
    /// Ensures the query has a filter text, then loads the context from the session with the
    /// query's Skip and Take and the import result. Each known client exception type and then any
    /// other exception is logged and shown in its own error dialog, and the method returns false.
    /// </summary>
    internal bool ExecuteUpload(ComponentContext context)
    {
        try
        {
            var query = context.Query;
            var filterText = context.Query.GetFilterText();
            // A missing filter text is replaced by a new Guid string, so every load gets a
            // non-null filter that differs between calls.
            if (filterText == null)
            {
                filterText = Guid.NewGuid().ToString();
            }
            // The text is written back even when it was already set, which leaves an existing
            // filter unchanged.
            query.SetFilterText(filterText);

            var currentQuery = context.Query;
            ArgumentGuards.ThrowIfNull(currentQuery, ResourceStrings.LookupString(-337326302), ResourceStrings.LookupString(-337326318));
            LoadContext(context, currentQuery, GetUploadState());
        }
        catch (RemoteXmlClient.ValidationException2 ex)
        {
            Logger.LogError(MessageCatalog.ValidationFailed.GetText(), ex);
            var okButton = new MessageBoxCommands.MessageBoxButtonSpec();
            okButton.ButtonType2 = MessageBoxCommands.ButtonType2.Primary;
            okButton.Text = MessageCatalog.OkButton.ToPlainText();
            okButton.Callback = () => { };
            MessageBoxHelper.ShowMessage(MessageCatalog.ErrorTitle.ToPlainText(), MessageCatalog.ValidationFailed.GetText(), MessageBoxCommands.MessageBoxIcon.Error, () => { }, new[] { okButton });
            return false;
        }
        catch (RemoteXmlClient.ClientException ex)
        {
            Logger.LogError(MessageCatalog.ServerError.GetText(), ex);
            var okButton = new MessageBoxCommands.MessageBoxButtonSpec();
            okButton.ButtonType2 = MessageBoxCommands.ButtonType2.Primary;
            okButton.Text = MessageCatalog.OkButton.ToPlainText();
            okButton.Callback = () => { };
            MessageBoxHelper.ShowMessage(MessageCatalog.ErrorTitle.ToPlainText(), MessageCatalog.ServerError.GetText(), MessageBoxCommands.MessageBoxIcon.Error, () => { }, new[] { okButton });
            return false;
        }
        catch (RemoteXmlClient.OperationCanceled ex)
        {
            Logger.LogError(MessageCatalog.RequestCanceled.GetText(), ex);
            var okButton = new MessageBoxCommands.MessageBoxButtonSpec();
            okButton.ButtonType2 = MessageBoxCommands.ButtonType2.Primary;
            okButton.Text = MessageCatalog.OkButton.ToPlainText();
            okButton.Callback = () => { };
            MessageBoxHelper.ShowMessage(MessageCatalog.ErrorTitle.ToPlainText(), MessageCatalog.RequestCanceled.GetText(), MessageBoxCommands.MessageBoxIcon.Error, () => { }, new[] { okButton });
            return false;
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337326264), ex);
            var okButton = new MessageBoxCommands.MessageBoxButtonSpec();
            okButton.ButtonType2 = MessageBoxCommands.ButtonType2.Primary;
            okButton.Text = MessageCatalog.OkButton.ToPlainText();
            okButton.Callback = () => { };
            MessageBoxHelper.ShowMessage(MessageCatalog.ErrorTitle.ToPlainText(), MessageCatalog.UnexpectedError.GetText(), MessageBoxCommands.MessageBoxIcon.Error, () => { }, new[] { okButton });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds what the page needs to show the upload table. It initializes the context, collects
    /// handlers, removes files not in the current model, builds and stores the layout, optionally
    /// the folder tree, and saves the handlers. Any failure shows an error overlay and returns null
    /// instead of a partial result, so callers must handle null.
    /// </summary>
    internal PluginWeb_UploadComponentInfo GetUploadComponentInfo()
    {
        Logger.LogDebug(ResourceStrings.LookupString(-337326196), null);
        var result = new PluginWeb_UploadComponentInfo();
        try
        {
            // The import result must already exist, which means CanClose has to have run.
            ArgumentGuards.ThrowIfNull(GetUploadState(), ResourceStrings.LookupString(-337326111), ResourceStrings.LookupString(-337326130));
            // Collection failures are shown in a dialog but do not stop the build.
            if (GetUploadState().GetFailures().Any())
            {
                ShowValidationDialog(GetUploadState().GetFailures());
            }

            // Measure runs the initialization and records its time under the given label.
            SystemHelpers.Measure(InitializeUploadContext, ResourceStrings.LookupString(-337326587));

            Logger.LogDebug(ResourceStrings.LookupString(-337326481), null);

            FileListHolder fileListHolder = CreateLayoutBuilder();
            // Handlers are collected before files outside the current model are removed, and the
            // layout is built from these handlers afterwards.
            var handlers = GetUploadState2().CollectFileHandlers(fileListHolder, GetUploadState2().GetSettings(), GetUploadSession());
            GetUploadState2().RemoveFilesNotInCurrentModel();

            var uploadLayout = layoutBuilder.BuildLayout(this, handlers);
            GetUploadState2().SetLayout(uploadLayout);
            // The folder tree is only built and stored when folder selection is enabled for the
            // provider.
            if (PluginProvider.IsFolderSelectionEnabled())
            {
                GetUploadState2().SetFolders(GetFolderTree());
            }

            Logger.LogDebug(ResourceStrings.LookupString(-337326509), null);

            SystemHelpers.Measure(() => { GetUploadState2().SaveHandlers(this, handlers); }, ResourceStrings.LookupString(-337326421));

            // The result takes the layout, FilesUpload and LastUploadedFilesList from the context
            // as they are at this point.
            result.Layout = uploadLayout;
            result.UploadFiles = GetUploadState2().FilesUpload;
            result.LastUploadedFiles = GetUploadState2().LastUploadedFilesList;

            Logger.LogDebug(ResourceStrings.LookupString(-337326453), null);

            return result;
        }
        catch (RemoteXmlClient.ValidationException2 ex)
        {
            Logger.LogError(MessageCatalog.ValidationFailed.GetText(), ex);
            var errorParams = new PluginWeb_ErrorOverlayParams(MessageCatalog.ValidationFailed.GetText(), ResourceStrings.LookupString(-337326371), false);
            ShowErrorOverlay(errorParams);
            return null;
        }
        catch (RemoteXmlClient.ClientException ex)
        {
            Logger.LogError(MessageCatalog.ServerError.GetText(), ex);
            var errorParams = new PluginWeb_ErrorOverlayParams(MessageCatalog.ServerError.GetText(), ResourceStrings.LookupString(-337326371), false);
            ShowErrorOverlay(errorParams);
            return null;
        }
        catch (RemoteXmlClient.OperationCanceled ex)
        {
            Logger.LogError(MessageCatalog.RequestCanceled.GetText(), ex);
            var errorParams = new PluginWeb_ErrorOverlayParams(MessageCatalog.RequestCanceled.GetText(), ResourceStrings.LookupString(-337326371), false);
            ShowErrorOverlay(errorParams);
            return null;
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337326264), ex);
            var errorParams = new PluginWeb_ErrorOverlayParams(ResourceStrings.LookupString(-337327809), ResourceStrings.LookupString(-337326371), false);
            ShowErrorOverlay(errorParams);
            return null;
        }
    }

    /// <summary>
    /// Submission is skipped when LoadPendingMappings returns false. PrepareContext then decides by
    /// the context's IsMappingComplete whether to go on.
    /// </summary>
    private void RunMappingUpload(ComponentContext context)
    {
        var task = new MappingUploadTask(this, context, new MappingUploadOptions());
        if (!task.LoadPendingMappings())
        {
            return;
        }
        using (new ProfilingScope())
        {
            task.SubmitUploadRequest();
        }
    }

    /// <summary>
    /// Reads the program link from PluginProvider's session rather than from GetSessionView.
    /// </summary>
    private void LoadContext(ComponentContext context, QueryOptions query, ImportResult importResult)
    {
        context.Load(PluginProvider.GetSession().ProgramLink(), query.Skip, query.Take, importResult);
    }

    /// <summary>
    /// The pipeline is told whether level mapping is enabled. Subclasses can return another
    /// pipeline.
    /// </summary>
    protected virtual DefaultPipeline CreateLayoutBuilder()
    {
        return new DefaultPipeline(PluginProvider.IsLevelMappingEnabled());
    }

    /// <summary>
    /// Sends to the context's current plugin when that plugin is registered, so a page launched on
    /// top, such as a building selection, receives the message. Otherwise the message goes to the
    /// main web view.
    /// </summary>
    protected override void OnOperationCompleted(string message, Notifier.NoticeKind kind, int value)
    {
        var target = GetContext().GetCurrentPlugin();
        if (!GetContext().ContainsPlugin(target))
        {
            target = clientTarget;
        }
        InvokeOnClient(client => client.SendMessage(message, kind, value), target);
    }

    /// <summary>
    /// Sends errors and warning info to the web page and displays it on the overlay.
    /// </summary>
    public void SendExportResult(ExportResult result)
    {
        var exportResult = new PluginWeb_ExportResult(result);
        InvokeOnClient(client => client.ExportProcessingInfoUI(exportResult), clientTarget);
    }

    /// <summary>
    /// Pushes the whole file list, not just changed files.
    /// </summary>
    public void RefreshFiles()
    {
        SetFiles(GetUploadState2().FilesUpload);
    }

    public void SetFiles(List<PluginWeb_File> files)
    {
        InvokeOnClient(client => client.UpdateAngularWebFiles(files), clientTarget);
    }

    public void AddWarningMessage(string fileGuid, string title, string msg)
    {
        InvokeOnClient(client => client.AddWarningMsgForFile(fileGuid, title, msg), clientTarget);
    }

    public void AddErrorMessage(string fileGuid, string title, string msg)
    {
        InvokeOnClient(client => client.AddErrorMsgForFile(fileGuid, title, msg), clientTarget);
    }

    public void ShowErrorOverlay(PluginWeb_ErrorOverlayParams overlayParams)
    {
        InvokeOnClient(client => client.SendErrorOverlayParameters(overlayParams), clientTarget);
    }

    /// <summary>
    /// Last gate after preparation in CanClose and ReloadFromServer. A false return with a reason
    /// stops the upload and logs the reason at info level.
    /// </summary>
    protected virtual bool CanContinue(ComponentContext context, out string reason)
    {
        reason = string.Empty;
        return true;
    }

    /// <summary>
    /// Sealed gate for opening the upload. It checks the session, the feature flag and a non-zero
    /// revision, builds the import result, runs building selection and preparation inside a
    /// window-state scope, then asks CanContinue. The context becomes current only when all of
    /// these pass.
    /// </summary>
    protected sealed override bool CanClose()
    {
        var sessionView = GetSessionView();
        ArgumentGuards.ThrowIfNull(sessionView, ResourceStrings.LookupString(-337363054), ResourceStrings.LookupString(-337327846));

        if (!sessionView.HasSession() || !PluginProvider.IsFeatureEnabled(PluginFeature.Upload, true))
        {
            return false;
        }

        // Revision 0 is rejected: the options are logged and the default message is shown.
        if (GetOptions().Revision == 0L)
        {
            Logger.LogError(string.Format(ResourceStrings.LookupString(-337327786), GetOptions()), null);
            MessageBoxHelper.ShowDefaultMessage();
            return false;
        }

        var context = CreateUploadContext();
        // The scope wraps loading and preparation, whose progress texts replace the window state.
        // It is left before CanContinue runs.
        using (MessageBoxHelper.GetSession().GetWindowState(MessageCatalog.FromCadProgram(ValidationState.GetProgramType())))
        {
            SetUploadState(ImportResult.Create(GetUploadSession()));
            // An import result with no groups cannot be uploaded, so an error dialog is shown and
            // false is returned.
            if (GetUploadState().GetGroups().Count == 0)
            {
                var okButton = new MessageBoxCommands.MessageBoxButtonSpec();
                okButton.ButtonType2 = MessageBoxCommands.ButtonType2.Primary;
                okButton.Text = MessageCatalog.OkButton.ToPlainText();
                okButton.Callback = () => { };
                MessageBoxHelper.ShowMessage(MessageCatalog.UploadFailed.ToPlainText(), MessageCatalog.NoGroupsFound.ToPlainText(), MessageBoxCommands.MessageBoxIcon.Error, () => { }, new[] { okButton });
                return false;
            }

            MessageBoxHelper.GetSession().SetWindowState(MessageCatalog.LoadingProject);
            // forceRefresh true lets the selection page be skipped when it can be skipped. If the
            // context still has no query afterwards, no selection was made and the open is
            // refused.
            UpdateContext(context, true);
            if (context.Query == null)
            {
                return false;
            }

            MessageBoxHelper.GetSession().SetWindowState(MessageCatalog.PreparingUpload);
            if (!PrepareContext(context))
            {
                Logger.LogError(ResourceStrings.LookupString(-337327640), null);
                return false;
            }
        }

        string reason;
        if (!CanContinue(context, out reason))
        {
            Logger.LogInfo(ResourceStrings.LookupString(-337328079) + reason, null);
            return false;
        }

        SetUploadContext(context);
        return true;
    }

    /// <summary>
    /// Picks the first locked placement. First throws when none is locked, and PrepareContext's
    /// general catch turns that into a logged error and the default message.
    /// </summary>
    protected virtual PluginPlacement SelectPlacement(List<PluginPlacement> placements, UploadSettings settings)
    {
        return placements.First(placement => placement.IsLocked);
    }

    /// <summary>
    /// Prepares a fresh context step by step: folder id, load, mapping, optional level sync,
    /// selection check, then placement. Each step that reports failure returns false, and any
    /// exception is logged, shown as the default message and also returns false.
    /// </summary>
    private bool PrepareContext(ComponentContext context)
    {
        try
        {
            var folderId = GetOptions().Kind;
            // A missing Kind becomes folder id 0.
            context.SetFolderId(folderId.HasValue ? folderId.Value : (LongId)0L);

            if (!ExecuteUpload(context))
            {
                return false;
            }

            RunMappingUpload(context);
            if (!context.IsMappingComplete)
            {
                Logger.LogInfo(ResourceStrings.LookupString(-337328020), null);
                return false;
            }

            if (PluginProvider.IsLevelMappingEnabled())
            {
                var repository = PluginProvider.GetSession().SessionEvent();
                var projectId = PluginProvider.GetProjectId();
                // With level mapping on, a project id of 0 stops preparation without a message.
                if (projectId == 0L)
                {
                    return false;
                }

                // Documents are tagged true and groups false in one sequence. For example, two
                // documents and three groups give five tuples, with the first two tagged true.
                var sections = GetUploadState().GetDocuments().Select(section => (section.Guid, section.Name, true))
                    .Concat(GetUploadState().GetGroups().Select(section => (section.Guid, section.Name, false)));
                // Records are tagged true and model files false in the same way, each paired with
                // its size and owner.
                var levels = context.GetRecords().Select(record => (record.GetSize(), record.GetOwner(), true))
                    .Concat(context.GetModelFiles().Select(modelFile => (modelFile.GetSize(), modelFile.GetOwner(), false)));

                if (!context.SyncLevels(repository, context.Query.Skip, sections, levels))
                {
                    return false;
                }
            }

            if (!context.ValidateSelection())
            {
                return false;
            }

            // The placement is chosen from the import result's attachments and then applied to the
            // model selection with the context's upload settings.
            var placement = SelectPlacement(GetUploadState().GetAttachments(), context.UploadSettings);
            context.ModelSelection.Apply(placement, GetUploadState(), context.UploadSettings);
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337327940), ex);
            MessageBoxHelper.ShowDefaultMessage();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Adds the upload command instance created in CreateContext after whatever the base collects.
    /// </summary>
    public override void CollectServices(ref List<ServiceCommands> services)
    {
        base.CollectServices(ref services);
        services.Add(uploadCommands);
    }

    /// <summary>
    /// Runs on the context thread. It builds the facility-management building selector when that
    /// feature is on, and the building selection step otherwise. With forceRefresh false the page
    /// always launches. With true it launches only when the step cannot be skipped.
    /// </summary>
    private void UpdateContext(ComponentContext context, bool forceRefresh)
    {
        ThreadingHelper.InvokeOnContext(() =>
        {
            if (PluginProvider.IsFacilityManagementEnabled())
            {
                var selector = new FMBuildingSelector(this, context);
                if (!forceRefresh || !selector.CanSkip())
                {
                    var options = selector.GetStructure();
                    ArgumentGuards.ThrowIfNull(options, ResourceStrings.LookupString(-337316875), string.Empty);
                    var plugin = GetContext().RegisterPlugin(options);
                    // Launching the page happens inside a profiling scope that is disposed once
                    // LaunchPlugin returns.
                    using (new ProfilingScope())
                    {
                        GetContext().LaunchPlugin(plugin);
                    }
                }
            }
            else
            {
                var step = new BuildingSelectionStep(this, context);
                if (!forceRefresh || !step.CanSkip())
                {
                    var options = step.BuildPageDefinition();
                    ArgumentGuards.ThrowIfNull(options, ResourceStrings.LookupString(-337316875), string.Empty);
                    var plugin = GetContext().RegisterPlugin(options);
                    using (new ProfilingScope())
                    {
                        GetContext().LaunchPlugin(plugin);
                    }
                }
            }
        }, null);
    }

    /// <summary>
    /// Uses the same target choice as OnOperationCompleted, but asks the base client service to
    /// confirm the close.
    /// </summary>
    public void RequestWindowClose()
    {
        var target = GetContext().GetCurrentPlugin();
        if (!GetContext().ContainsPlugin(target))
        {
            target = clientTarget;
        }
        InvokeOnBaseClient(client => client.ConfirmWindowClose(), target);
    }

    /// <summary>
    /// Reruns building selection on a new context, where forceRefresh false always launches the
    /// page. A null query means nothing is done. If the stored context has a query and the new Skip
    /// and total count both match it, nothing changes. Otherwise the new context is reset, prepared
    /// and checked, stored, and the page is reloaded. When the stored context has no query, the
    /// component tries to close.
    /// </summary>
    public void ReloadFromServer(List<string> fileGuids)
    {
        var context = CreateUploadContext();
        UpdateContext(context, false);
        if (context.Query == null)
        {
            return;
        }

        if (GetUploadState2().Query != null)
        {
            // For example, stored Skip 5 with 40 items against new Skip 7 with 40 items differs,
            // so the page reloads.
            if (GetUploadState2().Query.Skip == context.Query?.Skip
                && GetUploadState2().Query.GetTotalCount() == context.Query?.GetTotalCount())
            {
                return;
            }

            context.Reset(context.Query, context.GetDefaultSettings());
            if (!PrepareContext(context))
            {
                Logger.LogError(ResourceStrings.LookupString(-337327640), null);
                return;
            }

            string reason;
            if (!CanContinue(context, out reason))
            {
                Logger.LogInfo(ResourceStrings.LookupString(-337327985) + reason, null);
                return;
            }

            SetUploadContext(context);
            InvokeOnClient(client => client.ReloadPage(), clientTarget);
            return;
        }

        TryClose();
    }

    /// <summary>
    /// Shows the IFC configuration page on the context thread, then returns the model identifier
    /// from the context's upload settings.
    /// </summary>
    internal string GetRootPath()
    {
        ThreadingHelper.InvokeOnContext(ShowIfcConfiguration, null);
        return GetUploadState2().UploadSettings.GetModelIdentifier();
    }

    /// <summary>
    /// Groups the session's item models by their secondary id and starts from the null key, so
    /// items whose secondary id is null become the roots.
    /// </summary>
    public List<PluginWeb_Folder> GetFolderTree()
    {
        ArgumentGuards.ThrowIfNull(GetSessionView(), ResourceStrings.LookupString(-337363054), ResourceStrings.LookupString(-337327315));
        var folders = GetSessionView().GetSessionModel().SessionEvent().GetItemModels();
        return BuildFolders(folders.ToLookup(folder => folder.GetSecondary()), null);
    }

    public virtual bool IsUploadEnabled()
    {
        return false;
    }

    public virtual PluginWeb_UploadSideBar CreateSideBar()
    {
        return null;
    }

    /// <summary>
    /// Builds one level and recurses with each item's primary id as the next parent key. For
    /// example, A with primary 1 and no secondary, and B with primary 2 and secondary 1, give root
    /// A with child B. A key with no items yields an empty group, which ends the recursion.
    /// </summary>
    private List<PluginWeb_Folder> BuildFolders(ILookup<LongId?, ItemModel> foldersByParent, LongId? parentId)
    {
        var result = new List<PluginWeb_Folder>();
        foreach (var boxFolder in foldersByParent[parentId])
        {
            var folder = PluginWeb_Folder.CreatePluginFolderFromBoxFolder(boxFolder);
            folder.Children = BuildFolders(foldersByParent, boxFolder.GetPrimary());
            result.Add(folder);
        }
        return result;
    }

    /// <summary>
    /// Single-file form of UploadFilesToFolder.
    /// </summary>
    public bool Start(string fileGuid, LongId propertyId, object value, bool skipRefresh = false)
    {
        var fileGuids = new List<string>();
        fileGuids.Add(fileGuid);
        return UploadFilesToFolder(fileGuids, propertyId, value, skipRefresh);
    }

    /// <summary>
    /// Guids not in FilesUpload only cause a warning, and the found files are still processed. The
    /// handler for the property id applies the value to each file, and files it accepts are
    /// reported to OnFileUploaded and collected. Returns true when at least one file accepted the
    /// value, and pushes only those files unless skipRefresh is set.
    /// </summary>
    public bool UploadFilesToFolder(List<string> fileGuids, LongId propertyId, object value, bool skipRefresh)
    {
        var files = GetUploadState2().FilesUpload.Where(x => fileGuids.Contains(x.NativeFileGuid)).ToList();
        if (files.Count != fileGuids.Count)
        {
            Logger.LogWarning(string.Format(ResourceStrings.LookupString(-337327350), propertyId, string.Join(ResourceStrings.LookupString(-337327200), fileGuids)), null);
        }

        var matchedFiles = new List<PluginWeb_File>(fileGuids.Count);
        // Ids are compared as long values of the property definition id.
        var handler = GetUploadState2().FindHandler(x => (long)x.GetPropertyDefinitionId() == (long)propertyId);
        if (handler != null)
        {
            files.ForEach(file =>
            {
                var reason = string.Empty;
                if (handler.ProcessFileProperty(this, file, value, ref reason))
                {
                    OnFileUploaded(file, propertyId, value);
                    matchedFiles.Add(file);
                    return;
                }
                Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337316903), handler.GetDisplayName(), file.NativeCadName, value, reason), null);
            });

            // A false CanProcess for the accepted files is only logged and does not change the
            // result.
            if (!handler.CanProcess(this, matchedFiles))
            {
                Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337327208), handler.GetDisplayName(), files.Select(x => x.NativeCadName).ToList()), null);
            }
        }
        else
        {
            Logger.LogWarning(string.Format(ResourceStrings.LookupString(-337327139), propertyId, value), null);
        }

        var hasMatches = matchedFiles.Count > 0;
        if (hasMatches && !skipRefresh)
        {
            Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337327616), propertyId, string.Join(ResourceStrings.LookupString(-337327200), matchedFiles.Select(x => x.NativeCadName)), value), null);
            SetFiles(matchedFiles);
        }
        return hasMatches;
    }

    /// <summary>
    /// Returns null for null values or when building the query throws. A missing options object or
    /// Kind becomes folder id 0.
    /// </summary>
    public QueryParameters GetSettingsFor(List<ValueHolder> values)
    {
        if (values == null)
        {
            return null;
        }

        try
        {
            var repository = GetSessionView().GetSessionModel().SessionEvent();
            var folderId = GetOptions()?.Kind;
            return repository.BuildQuery(folderId ?? (LongId)0L, values);
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337327426), ex);
            return null;
        }
    }

    /// <summary>
    /// Brings a column in line with its handler's IsVisible. The page is told only when the stored
    /// state changed. A missing handler or column ends in a warning.
    /// </summary>
    public void ToggleCustomColumnVisibility(LongId propertyId)
    {
        var handler = GetUploadState2().FindHandler(x => (long)x.GetPropertyDefinitionId() == (long)propertyId);
        if (handler != null)
        {
            var column = GetUploadState2().GetTableSettings().CustomColumns.Find(x => (long)x.PropertyDefinitionMasterId == (long)propertyId);
            if (column != null)
            {
                var isVisible = handler.IsVisible();
                if (column.IsVisible != isVisible)
                {
                    column.IsVisible = isVisible;
                    InvokeOnClient(client => client.UpdateColumnVisibility(propertyId, isVisible), clientTarget);
                    return;
                }
                Logger.LogDebug(ResourceStrings.LookupString(-337327486) + handler.GetDisplayName() + ResourceStrings.LookupString(-337327402), null);
                return;
            }
        }
        Logger.LogWarning(string.Format(ResourceStrings.LookupString(-337328855), propertyId, handler?.GetDisplayName()), null);
    }

    /// <summary>
    /// Triggered when a custom column visibility is changed.
    /// </summary>
    /// <param name="customColumnPropId">The Id of the custom column.</param>
    /// <param name="isVisible">If it should be visible.</param>
    public void SetCustomColumnVisibility(LongId customColumnPropId, bool isVisible)
    {
        var column = GetUploadState2().GetTableSettings().CustomColumns.Find(x => (long)x.PropertyDefinitionMasterId == (long)customColumnPropId);
        if (column == null)
        {
            Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337328801), customColumnPropId), null);
            return;
        }

        if (column.IsVisible == isVisible)
        {
            Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337328761), customColumnPropId), null);
            return;
        }

        var handler = GetUploadState2().FindHandler(x => (long)x.GetPropertyDefinitionId() == (long)customColumnPropId);
        if (handler != null && handler.ShouldSkip() && isVisible)
        {
            handler.ProcessFiles(this, GetUploadState2().FilesUpload);
            SetFiles(GetUploadState2().FilesUpload);
        }

        column.IsVisible = isVisible;

        InvokeOnClient(client => client.UpdateColumnVisibility(customColumnPropId, isVisible), clientTarget);

        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337329105), customColumnPropId, isVisible), null);
    }

    /// <summary>
    /// Batch form: each matching column is updated, the file list is pushed once, then one
    /// visibility message is sent with the full id list as given, including ids that had no column.
    /// </summary>
    public void SetColumnsVisibility(List<LongId> customColumnPropId, bool isVisible)
    {
        var columns = GetUploadState2().GetTableSettings().CustomColumns.Where(x => customColumnPropId.Contains(x.PropertyDefinitionMasterId)).ToList();
        if (!columns.Any())
        {
            Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337329026), customColumnPropId.Count), null);
            return;
        }

        foreach (var column in columns)
        {
            SetColumnVisibility(column, isVisible);
        }
        SetFiles(GetUploadState2().FilesUpload);
        InvokeOnClient(client => client.UpdateVisibilityForColumns(customColumnPropId, isVisible), clientTarget);
    }

    /// <summary>
    /// Unlike SetCustomColumnVisibility, the stored flag is set before the handler processes files,
    /// and the file list is not pushed here; SetColumnsVisibility pushes it once after the loop.
    /// </summary>
    private void SetColumnVisibility(PluginWeb_CustomColumn column, bool isVisible)
    {
        if (column.IsVisible == isVisible)
        {
            Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337328761), column.PropertyDefinitionMasterId), null);
            return;
        }

        column.IsVisible = isVisible;

        var handler = GetUploadState2().FindHandler(x => (long)x.GetPropertyDefinitionId() == (long)column.PropertyDefinitionMasterId);
        if (handler != null && handler.ShouldSkip() && isVisible)
        {
            handler.ProcessFiles(this, GetUploadState2().FilesUpload);
        }

        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337329105), column.PropertyDefinitionMasterId, isVisible), null);
    }

    /// <summary>
    /// Updates the editable state of the given properties on all files.
    /// </summary>
    /// <param name="updatedPropIdList">A list of the updated properties.</param>
    public void SetPropertyEditable(List<LongId> updatedPropIdList, bool skipRefresh)
    {
        if (updatedPropIdList.Count <= 0) return;

        foreach (var updatedPropId in updatedPropIdList)
        {
            var handler = GetUploadState2().FindHandler(x => (long)x.GetPropertyDefinitionId() == (long)updatedPropId);
            if (handler == null)
            {
                return;
            }

            foreach (var file in GetUploadState2().FilesUpload)
            {
                var prop = file.GetPropertyIfExists(updatedPropId);
                if (prop != null)
                {
                    string editableReason;
                    prop.IsEditable = handler.CheckEditable(this, file, out editableReason);
                    prop.EditableReason = editableReason;
                }
            }
        }

        Logger.LogDebug(ResourceStrings.LookupString(-337328991), null);
        if (!skipRefresh)
        {
            SetFiles(GetUploadState2().FilesUpload);
        }
    }

    /// <summary>
    /// Only negative property ids are handled here. For example, the list [-5, 12] processes -5 and
    /// skips 12. Each file that has the property is reinitialized by its handler, and files without
    /// it are traced.
    /// </summary>
    public void SetPropertyValues(List<LongId> updateValuesPropIdList, bool skipRefresh)
    {
        foreach (var updatedPropId in updateValuesPropIdList)
        {
            if ((long)updatedPropId >= 0L) continue;
            var handler = GetUploadState2().FindHandler(x => (long)x.GetPropertyDefinitionId() == (long)updatedPropId);

            if (handler == null)
            {
                Logger.LogTrace(string.Format(ResourceStrings.LookupString(-337328909), updatedPropId), null);
                return;
            }

            foreach (var file in GetUploadState2().FilesUpload)
            {
                var prop = file.GetPropertyIfExists(updatedPropId);
                if (prop == null)
                {
                    Logger.LogTrace(string.Format(ResourceStrings.LookupString(-337328330), file.NativeFileGuid, updatedPropId), null);
                }
                else
                {
                    handler.InitializeProperty(file, prop);
                }
            }
        }

        Logger.LogDebug(ResourceStrings.LookupString(-337328991), null);
        if (!skipRefresh)
        {
            SetFiles(GetUploadState2().FilesUpload);
        }
    }

    /// <summary>
    /// Returns an empty string when either the file or the handler for the property id is missing.
    /// </summary>
    public string GetPropertyValue(string fileGuid, LongId propId)
    {
        var file = GetUploadState2().FindFileFromGuid(fileGuid);
        if (file == null)
        {
            Logger.LogTrace(ResourceStrings.LookupString(-337328375) + fileGuid, null);
            return string.Empty;
        }

        var handler = GetUploadState2().FindHandler(x => (long)x.GetPropertyDefinitionId() == (long)propId);
        if (handler == null)
        {
            Logger.LogTrace(string.Format(ResourceStrings.LookupString(-337328330), fileGuid, propId), null);
            return string.Empty;
        }
        return handler.GetFileValue(file);
    }

    /// <summary>
    /// Returns one entry per property on the file, in the file's property order. The handler's
    /// value is used where a handler exists; otherwise the stored text value is used, and a missing
    /// text becomes an empty string. An unknown guid yields an empty list.
    /// </summary>
    public List<KeyValueRpc_IdString> GetFileProperties(string fileGuid)
    {
        var customProperties = new List<KeyValueRpc_IdString>();

        var file = GetUploadState2().FindFileFromGuid(fileGuid);
        if (file == null)
        {
            Logger.LogTrace(ResourceStrings.LookupString(-337328270) + fileGuid, null);
            // not found
            return customProperties;
        }
        // The ids are copied into a list first, and ForEach runs over that copy.
        file.Properties.Select(property => property.PropertyDefinitionMasterID).ToList().ForEach(propertyId =>
        {
            var foundHandler = GetUploadState2().FindHandler(x => (long)x.GetPropertyDefinitionId() == (long)propertyId);
            var value = string.Empty;
            if (foundHandler != null)
            {
                value = foundHandler.GetFileValue(file);
            }
            else
            {
                var prop = file.GetPropertyIfExists(propertyId);
                value = prop?.TextValue ?? string.Empty;
            }
            customProperties.Add(new KeyValueRpc_IdString(propertyId, value));
        });

        return customProperties;
    }

    /// <summary>
    /// Gets the preview from a drawing.
    /// </summary>
    private PluginWeb_FilePreview GetDrawingPreview(PluginWeb_File file)
    {
        var result = new PluginWeb_FilePreview();
        // Bytes are read from the gateway by the file's native guid.
        result.Data = GetUploadSession().GetGateway().GetBytes(file.NativeFileGuid);
        return result;
    }

    /// <summary>
    /// Triggered when a model preview is requested.
    /// </summary>
    /// <returns>Returns an empty object.</returns>
    private PluginWeb_FilePreview GetModelPreview()
    {
        return new PluginWeb_FilePreview();
    }

    /// <summary>
    /// Gets the file properties from a drawing.
    /// </summary>
    private List<KeyValueStringString> GetDrawingFileProperties(PluginWeb_File file)
    {
        Logger.LogTrace(ResourceStrings.LookupString(-337328309) + file.FileName, null);

        var result = GetCommonFileProperties(file);

        Logger.LogTrace(ResourceStrings.LookupString(-337328233) + file.FileName, null);

        Logger.LogTrace(ResourceStrings.LookupString(-337328159) + file.NativeFileGuid, null);

        // The drawing data is looked up by native guid and added only when it holds non-whitespace
        // text.
        string xdrawingDataString = GetUploadSession().GetGateway().GetText(file.NativeFileGuid);
        if (!string.IsNullOrWhiteSpace(xdrawingDataString))
        {
            Logger.LogTrace(ResourceStrings.LookupString(-337328587) + xdrawingDataString, null);
            result.Add(new KeyValueStringString(MessageCatalog.DrawingData.ToPlainText(), xdrawingDataString));
        }

        Logger.LogTrace(string.Format(ResourceStrings.LookupString(-337328606), result.Count), null);
        return result;
    }

    /// <summary>
    /// A function to get the file properties from a model.
    /// </summary>
    private List<KeyValueStringString> GetModelFileProperties(PluginWeb_File file)
    {
        var result = GetCommonFileProperties(file);

        // The room count is listed only when positive. For example, a value of 0 adds no entry.
        if (file.RoomsExport.Value > 0)
        {
            var noOfRooms = file.RoomsExport.Value;
            result.Add(new KeyValueStringString(MessageCatalog.NumberOfRooms.ToPlainText(), noOfRooms.ToString()));
        }

        if (file.FileAssetType == ViewKind.IFC)
        {
            // For IFC files, the property whose master id is -998 is looked up and its text added
            // under the resource-table label when present.
            var xcadInfoNameProperty = file.Properties.Find(x => (long)x.PropertyDefinitionMasterID == -998L);
            if (xcadInfoNameProperty != null)
            {
                result.Add(new KeyValueStringString(ResourceStrings.LookupString(-337328527), xcadInfoNameProperty.TextValue));
            }
        }

        if (GetUploadState2() != null && GetUploadState2().ModelSelection != null)
        {
            // Bound boxes are updated before the model selection is serialized, so the JSON
            // reflects the current selection.
            GetUploadState2().ModelSelection.UpdateBoundBoxes();
            var propModelInfo = new KeyValueStringString(MessageCatalog.ModelInfo.ToPlainText(), GetUploadState2().ModelSelection.MapToJson());
            result.Add(propModelInfo);
        }

        return result;
    }

    /// <summary>
    /// Gets the common file properties regardless of file type.
    /// </summary>
    private List<KeyValueStringString> GetCommonFileProperties(PluginWeb_File file)
    {
        var computedPropVals = new List<KeyValueStringString>();

        var xCadNameProp = new KeyValueStringString(MessageCatalog.CadInfoFileName.ToPlainText(), file.NativeCadName);
        computedPropVals.Add(xCadNameProp);

        // A whitespace-only or missing last-upload value is shown as an empty string.
        var xLastUploadProp = new KeyValueStringString(MessageCatalog.LastUpload.ToPlainText(), !string.IsNullOrWhiteSpace(file.LastUpload) ? file.LastUpload : string.Empty);
        computedPropVals.Add(xLastUploadProp);

        // The version is filled only when history is kept, and is null otherwise.
        var xTandemVersionProp = new KeyValueStringString(MessageCatalog.TandemVersion.ToPlainText(), GetOptions().GetKeepHistory() ? file.BoxData.Version : null);
        computedPropVals.Add(xTandemVersionProp);

        return computedPropVals;
    }

    /// <summary>
    /// Triggered when the preview selection of a file is changed.
    /// </summary>
    public void UpdatePreviewSelection(string guid, PluginWeb_PreviewSelection previewSelection)
    {
        var file = GetUploadState2().FilesUpload.FirstOrDefault(x => x.NativeFileGuid == guid);
        if (file == null)
        {
            Logger.LogWarning(string.Format(ResourceStrings.LookupString(-337328547), guid, previewSelection.Id), null);
            return;
        }

        var index = file.PreviewSelections.FindIndex(it => it.Id == previewSelection.Id);
        if (index < 0)
        {
            Logger.LogWarning(string.Format(ResourceStrings.LookupString(-337328491), guid, previewSelection.Id), null);
            return;
        }
        file.PreviewSelections[index] = previewSelection;

        if (previewSelection.Id == ExportType.RoomExport)
        {
            // The room-export flag follows the selection, while the existing room count is kept.
            file.RoomsExport = new KeyValueBooleanNumber(previewSelection.Selected, file.RoomsExport.Value);
        }

        SetFiles(new List<PluginWeb_File>() { file });
    }

    /// <summary>
    /// Called by UploadFilesToFolder once for each file that accepted the new value. Empty by
    /// default.
    /// </summary>
    public virtual void OnFileUploaded(PluginWeb_File file, LongId id, object newValue)
    {
    }

    public virtual void OnFileAdded(PluginWeb_File file)
    {
    }

    /// <summary>
    /// Shows the validation errors found when collecting files to upload in a detailed popup.
    /// </summary>
    /// <param name="errorsPresent">The validation errors present.</param>
    private static void ShowValidationDialog(List<Tuple<ValidationFailure, ProjectSection>> errorsPresent)
    {
        if (errorsPresent.Count <= 0) return;

        var vm = default(MessageBoxOptions);
        vm.SetMessage(MessageCatalog.ValidationTitle.ToPlainText());
        vm.SetIcon(MessageBoxIcon.Warning);
        var msg = new StringBuilder();
        var messageDetails = MessageCatalog.MessageDetails.ToPlainText();
        msg.Append(ResourceStrings.LookupString(-337367624) + messageDetails + ResourceStrings.LookupString(-337367624));
        foreach (var error in errorsPresent)
        {
            var validationFailure = error.Item1;
            if (!string.IsNullOrEmpty(validationFailure.ErrorMessage))
            {
                var message = validationFailure.ErrorMessage + ResourceStrings.LookupString(-337367624);
                msg.Append(message);
            }
        }
        vm.SetCaption(msg.ToString());
        vm.SetHeight(680);
        ValidationReporter.ReportUnhandled(vm);
    }

    public virtual void OnUploadCompleted()
    {
    }

    /// <summary>
    /// Static helper reading the context query's Take and total count, so the context needs a
    /// non-null Query. It returns the project summary's GetAnimate flag.
    /// </summary>
    public static bool IsSameVersion(UploadPluginBase @this)
    {
        var take = @this.GetUploadState2().Query.Take;
        var totalCount = @this.GetUploadState2().Query.GetTotalCount();
        return @this.GetSessionView().GetSessionModel().ProgramLink().GetProjectSummary(take, totalCount).GetAnimate();
    }

    /// <summary>
    /// Bridge from the notifier created in OnAttached to OnOperationCompleted.
    /// </summary>
    private void HandleNotice(string message, Notifier.NoticeKind kind, int value)
    {
        OnOperationCompleted(message, kind, value);
    }

    /// <summary>
    /// Hands the context the import result together with its own query and settings.
    /// </summary>
    private void InitializeUploadContext()
    {
        GetUploadState2().Initialize(GetUploadState(), GetUploadState2().Query, GetUploadState2().GetSettings());
    }

    /// <summary>
    /// Builds the IFC configuration page definition, then registers and launches it in the context,
    /// as UpdateContext does for building selection.
    /// </summary>
    private void ShowIfcConfiguration()
    {
        var configuration = new IFCConfigurationService(this);
        var options = configuration.GetStructure();
        var plugin = GetContext().RegisterPlugin(options);
        GetContext().LaunchPlugin(plugin);
    }
}
