/*
 * Drives the export of a plugin document. Derived pipelines supply the per-step and per-item work
 * through the abstract members. The shared code validates the document and the packages queued in
 * requestBatch, resolves a project id when the document has no start date, and uploads the queue.
 * Failures come back as ExportResult values with FAILED status and are also raised to listeners
 * through progressUpdated; warnings and notices go out through notificationReceived. Execute
 * returns early with any non-null result from the export step, otherwise hands the queue to an
 * uploader, and calls Reset in both cases so the queue and progress display are cleared.
 */
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using ButtonResult = TalbeZa.Core.SharedCommands.MessageBoxCommands.ButtonResult;
using CADVersion = Calbedex.Plugins.Core.Validation.VersionValidation.CADVersion;
using ExportStatus = Calbedex.Plugins.Core.Upload.RPC.Models.ExportStatus;
using FormattedMessage = MessageCatalog.FormattedMessage;
using IMessage = MessageCatalog.IMessage;

/// <summary>
/// An abstract class representing a model export. All other version should be inherited from this class.
/// Each version needs to have their own implementations of methods in this class. 
/// </summary>
public abstract partial class ExportPipeline<T0> where T0 : PluginDocument
{
    #region Variables

    /// <summary>
    /// Passed, together with cadVersion, to every queued package's Export call.
    /// </summary>
    private readonly string name;
    protected readonly CADVersion cadVersion;
    /// <summary>
    /// Holds the queued packages and the pending properties shared by validation, upload and Reset.
    /// It is created once in the constructor and emptied by Reset, not replaced.
    /// </summary>
    protected readonly WorkspaceState requestBatch;
    /// <summary>
    /// ReportProgress and RaiseStatusChanged invoke this delegate directly with no null check, so a
    /// status listener has to be attached before either runs.
    /// </summary>
    private EventHandler<ValidationEventArgs> progressUpdated;
    /// <summary>
    /// RaiseMessage invokes this delegate directly, so a message listener has to be attached before
    /// warnings or notices are raised.
    /// </summary>
    private EventHandler<ProgressArgs> notificationReceived;

    #endregion

    #region Abstract methods

    public abstract ExportResult RunStep(ExportPackage package, T0 input, IfcUploadFile file, DefaultRule rule);

    public abstract ExportResult RunKeyedStep(ExportPackage package, T0 input, string key, IfcUploadFile file, DefaultRule rule);

    public abstract void PrepareStep(ExportPackage package, T0 input, IfcUploadFile file, DefaultRule rule);

    public abstract List<PluginLabelData> GetStepDefinitions();

    public abstract void CleanupStep(ExportPackage package, T0 input, IfcUploadFile file);

    public abstract void CommitStep(ExportPackage package, T0 input, IfcUploadFile file, DefaultRule rule);

    public abstract void FinalizeStep(ExportPackage package, T0 input, IfcUploadFile file, DefaultRule rule);

    public abstract ExportResult ExecuteItem(ExportPackage package, T0 input, WebFileRecord record, DefaultRule rule);

    public abstract void CompleteItem(ExportPackage package, T0 input, WebFileRecord record);

    #endregion

    /// <summary>
    /// Stores the version and name used for package export and starts with an empty request batch.
    /// </summary>
    protected ExportPipeline(CADVersion cadVersion, string name)
    {
        this.name = name;
        this.cadVersion = cadVersion;
        requestBatch = new WorkspaceState();
    }

    /// <summary>
    /// Adds the handler without a lock: the loop snapshots the current delegate, builds the
    /// combined one, and stores it only if the field still holds the snapshot.
    /// </summary>
    public void AddStatusListener(EventHandler<ValidationEventArgs> handler)
    {
        EventHandler<ValidationEventArgs> progressHandler = progressUpdated;
        EventHandler<ValidationEventArgs> comparand;
        do
        {
            comparand = progressHandler;
            EventHandler<ValidationEventArgs> value = (EventHandler<ValidationEventArgs>)Delegate.Combine(comparand, handler);
            // CompareExchange returns the value it found. If another thread changed the field in
            // between, that value differs from comparand, so the loop retries against the newer
            // delegate and no concurrent subscription is lost.
            progressHandler = System.Threading.Interlocked.CompareExchange(ref progressUpdated, value, comparand);
        } while (progressHandler != comparand);
    }

    /// <summary>
    /// Uses the same compare-exchange loop as AddStatusListener. Removing the last handler leaves
    /// the field null, because Delegate.Remove returns null when nothing remains.
    /// </summary>
    public void RemoveStatusListener(EventHandler<ValidationEventArgs> handler)
    {
        EventHandler<ValidationEventArgs> progressHandler = progressUpdated;
        EventHandler<ValidationEventArgs> comparand;
        do
        {
            comparand = progressHandler;
            EventHandler<ValidationEventArgs> value = (EventHandler<ValidationEventArgs>)Delegate.Remove(comparand, handler);
            progressHandler = System.Threading.Interlocked.CompareExchange(ref progressUpdated, value, comparand);
        } while (progressHandler != comparand);
    }
    
    /// <summary>
    /// Same lock-free combine loop as AddStatusListener, applied to the message delegate.
    /// </summary>
    public void AddMessageListener(EventHandler<ProgressArgs> handler)
    {
        EventHandler<ProgressArgs> notificationHandler = notificationReceived;
        EventHandler<ProgressArgs> comparand;
        do
        {
            comparand = notificationHandler;
            EventHandler<ProgressArgs> value = (EventHandler<ProgressArgs>)Delegate.Combine(comparand, handler);
            notificationHandler = System.Threading.Interlocked.CompareExchange(ref notificationReceived, value, comparand);
        } while (notificationHandler != comparand);
    }

    /// <summary>
    /// Same lock-free remove loop, applied to the message delegate; removing the last handler
    /// leaves it null.
    /// </summary>
    public void RemoveMessageListener(EventHandler<ProgressArgs> handler)
    {
        EventHandler<ProgressArgs> notificationHandler = notificationReceived;
        EventHandler<ProgressArgs> comparand;
        do
        {
            comparand = notificationHandler;
            EventHandler<ProgressArgs> value = (EventHandler<ProgressArgs>)Delegate.Remove(comparand, handler);
            notificationHandler = System.Threading.Interlocked.CompareExchange(ref notificationReceived, value, comparand);
        } while (notificationHandler != comparand);
    }

    /// <summary>
    /// Empty default hook that derived pipelines may override.
    /// </summary>
    public virtual void OnBeforeItem(T0 input)
    {
    }

    /// <summary>
    /// Empty default. Reset runs it through ThreadingHelper.InvokeOnContext, so overrides execute
    /// on that context.
    /// </summary>
    protected virtual void OnReset()
    {
    }

    /// <summary>
    /// Returns null unless a derived pipeline overrides it.
    /// </summary>
    protected virtual ExportResult CreateFailureResult(T0 input)
    {
        return null;
    }

    #region Validation
    /// <summary>
    /// Rejects a document whose context reports IsRegression with the still-processing message,
    /// logged at debug level, before any option check. Otherwise it defers to TryValidateOptions,
    /// whose error is logged at info level on failure. On success the out error is the empty
    /// message.
    /// </summary>
    private bool IsModelReady(PluginDocument document, out FormattedMessage error)
    {
        error = new FormattedMessage(string.Empty, Array.Empty<object>());
        if (document.Context.IsRegression())
        {
            error = MessageCatalog.DocumentStillProcessing;
            Logger.LogDebug(error.ToPlainText(), null);
            return false;
        }
        if (!TryValidateOptions(out error))
        {
            Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337331365), error), null);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs the validator over every package. For each invalid result it raises one FAILED status
    /// whose message is the first text that TryExtractMatch pulls from that result's failures. The
    /// return value comes from all results, so an invalid package still makes it return false even
    /// when no text could be extracted and nothing was raised.
    /// </summary>
    private bool FinalValidation(List<ExportPackage> packages, EntityValidator2<ExportPackage> validator)
    {
        // The validator must be non-null; the argument guard throws before any package is
        // validated.
        ArgumentGuards.ThrowIfNull(validator, ResourceStrings.LookupString(-337331289), ResourceStrings.LookupString(-337331305));
        List<ValidationResult> validationResults = ValidationExtensions.ValidateEach(validator, packages);
        foreach (ValidationResult result in validationResults)
        {
            if (result.IsValid)
            {
                continue;
            }
            
            string errorMessage = null;
            foreach (ValidationFailure error in result.Errors)
            {
                // Stops at the first failure from which TryExtractMatch yields a message; later
                // failures of the same result are not reported.
                if (SystemHelpers.TryExtractMatch(error.ErrorMessage, ref errorMessage))
                {
                    break;
                }
            }
            if (!string.IsNullOrEmpty(errorMessage))
            {
                ExportResult returnValue = ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED,
                    MessageCatalog.FromItems(new IMessage[] { MessageCatalog.FileValidationFailed, MessageCatalog.ContactSupportIfPersists }), false, string.Empty);
                RaiseStatusChanged(new ValidationEventArgs(returnValue, errorMessage, string.Empty));
            }
        }
        return !ValidationExtensions.HasFailures(validationResults);
    }

    /// <summary>
    /// This is a virtual method, that needs to be overridden for each additional version
    /// </summary>
    /// <param name="error">The message object, containing error information</param>
    /// <returns>True if the model is ready for export, false otherwise</returns>
    protected virtual bool TryValidateOptions(out FormattedMessage error)
    {
        // The default treats every option set as valid and returns an empty error message.
        error = new FormattedMessage(string.Empty, Array.Empty<object>());
        return true;
    }

    /// <summary>
    /// On entry Description holds a parent-file key, and it is overwritten with the value found for
    /// that key in document.MetadataByKey. If the key is absent, TryGetValue leaves guid null, so
    /// Description becomes null. A null Description leaves the package untouched.
    /// </summary>
    private void SetIfcGuid(ExportPackage package, PluginDocument document)
    {
        if (package.Metadata.Description == null)
        {
            return;
        }
        
        string parentFile = package.Metadata.Description;
        string guid;
        document.MetadataByKey.TryGetValue(parentFile, out guid);
        package.Metadata.Description = guid;
        Logger.LogDebug(ResourceStrings.LookupString(-337332901) + parentFile + ResourceStrings.LookupString(-337332811) + guid + ResourceStrings.LookupString(-337332822) + package.Metadata.Name, null);
    }

    /// <summary>
    /// This validation method checks the queued files before upload.
    /// </summary>
    /// <returns>True if the model is ready for upload, false otherwise.</returns>
    private bool StepValidation(PluginDocument document)
    {
        // Are any files selected into Queue?
        if (requestBatch.Items.Count <= 0)
        {
            // An empty queue fails before any validator or export runs.
            Logger.LogFatal(ResourceStrings.LookupString(-337332853), null);
            return false;
        }

        // Project files are checked before any package is exported, so a failing package stops the
        // whole batch with nothing exported.
        if (!FinalValidation(requestBatch.Items, new ProjectFileValidator()))
        {
            Logger.LogFatal(ResourceStrings.LookupString(-337332791), null);
            return false;
        }

        // Exports every queued package, so the manifest check below sees the state that Export
        // produced.
        ExportPackages();

        if (!FinalValidation(requestBatch.Items, new ManifestValidator()))
        {
            Logger.LogFatal(ResourceStrings.LookupString(-337333235), null);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Exports the packages in queue order, each with the pipeline's CAD version and name.
    /// </summary>
    private void ExportPackages()
    {
        foreach (ExportPackage package in requestBatch.Items)
        {
            package.Export(cadVersion, name);
        }
    }
    #endregion

    #region Preparation
    /// <summary>
    /// Checks run in a fixed order. Missing settings fail with ExportSettingsMissing, then the file
    /// limit is checked, both before visibility or layout are looked at. An invisible document, or
    /// one without a layout (which is logged as an error), returns null. Only then are the
    /// components validated and the start date ensured.
    /// </summary>
    private ExportResult PrepareCADModel(PluginDocument document)
    {
        if (document.GetSettings() == null)
        {
            Logger.LogError(ResourceStrings.LookupString(-337333087) + Environment.NewLine + ResourceStrings.LookupString(-337333106), null);
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.ExportSettingsMissing, false, string.Empty);
        }

        FormattedMessage limitError;
        if (ExceedsFileLimit(document, out limitError))
        {
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, limitError, false, string.Empty);
        }

        if (!document.IsVisible())
        {
            return null;
        }

        if (document.Layout == null)
        {
            Logger.LogError(ResourceStrings.LookupString(-337333009), null);
            return null;
        }

        Logger.LogInfo(ResourceStrings.LookupString(-337332463), null);
        ExportResult validationResult = ValidateComponents(document);
        if (!ReferenceEquals(validationResult, ExportResult.Create(false, string.Empty, null)))
        {
            return validationResult;
        }

        return EnsureStartDate(document);
    }

    /// <summary>
    /// Converts the document's combined items to bounded items and asks the project repository to
    /// check them against the file size. A null response skips all checks.
    /// </summary>
    private ExportResult ValidateComponents(PluginDocument document)
    {
        IProjectRepository repository = PluginProvider.GetProjectContext().SessionEvent();
        List<ComponentInfo> components = document.GetCombinedItems();
        List<BoundedItem> items = ToBoundedItems(components);
        var response = repository.GetBounds(document.FileSize, items);
        if (response != null)
        {
            // A non-empty response message counts as an error by itself and becomes the failure
            // text. Otherwise the generic FileValidationFailed message is used.
            bool hasErrors = !EnumHelpers.IsEmptyOrNullSequence<char>(response.GetMessage());
            IMessage message = hasErrors ? (FormattedMessage)response.GetMessage() : MessageCatalog.FileValidationFailed;
            if (response.GetSummaries().Any() || hasErrors)
            {
                foreach (ValidationSummary summary in response.GetSummaries())
                {
                    // Maps the summary's building model id back to a component's native GUID, or
                    // to an empty string when no component matches.
                    string fileName = GetComponentName(components, summary.GetBuildingModelId());
                    if (summary.GetErrors().Any())
                    {
                        // Each summary error is raised as its own FAILED status tagged with the
                        // file name, while warnings go out only as messages. Any error, from the
                        // response text or from a summary, ends with one FAILED result.
                        hasErrors = true;
                        foreach (string error in summary.GetErrors())
                        {
                            RaiseStatusChanged(new ValidationEventArgs(
                                ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, new FormattedMessage(error, Array.Empty<object>()), false, string.Empty),
                                fileName, string.Empty));
                        }
                    }
                    foreach (string warning in summary.GetWarnings())
                    {
                        RaiseMessage(ProgressArgs.Create(new FormattedMessage(warning, Array.Empty<object>()), fileName, ResourceStrings.LookupString(-337332364)));
                    }
                }
                if (hasErrors)
                {
                    return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, message, false, string.Empty);
                }
            }
        }

        // Reached when no error was found, including when the repository returned no response.
        return EnsureStartDate(document);
    }

    /// <summary>
    /// A document that already has a start date needs nothing. Otherwise a project id is requested
    /// by document key. A lookup error becomes a FAILED result carrying its text; on success the id
    /// is stored as the start date and null is returned.
    /// </summary>
    private ExportResult EnsureStartDate(PluginDocument document)
    {
        LongId? startDate = document.GetStartDate();
        if (startDate.HasValue)
        {
            return null;
        }

        Tuple<LongId?, string> lookup = ResolveProjectId(document, document.GetKey());
        if (lookup.Item2 != null)
        {
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, new FormattedMessage(lookup.Item2, Array.Empty<object>()), false, string.Empty);
        }
        document.SetStartDate(lookup.Item1);
        return null;
    }

    /// <summary>
    /// Builds one bounded item per component, in the same order. A draft without a deadline gets an
    /// upper bound of -1. The lower bound is the building model id, which GetComponentName later
    /// uses to find the component again.
    /// </summary>
    private List<BoundedItem> ToBoundedItems(List<ComponentInfo> components)
    {
        return components.Select(component =>
        {
            BoundedItem item = new BoundedItem();
            item.Name = component.Draft.Name;
            LongId? deadline = component.Draft.Deadline;
            item.SetUpperBound((long)(deadline ?? (LongId)(-1L)));
            item.SetIsEnabled(component.Draft.GetIsActive());
            item.SetLowerBound(component.GetBuildingModelId());
            item.SetChildren(ToRecords(component.Draft));
            return item;
        }).ToList();
    }

    /// <summary>
    /// A null draft gives an empty list. Null stamps are skipped, and each remaining stamp becomes
    /// a record with its id, owner, modified date and title.
    /// </summary>
    private static List<ProjectRecord2> ToRecords(PropertyDraft draft)
    {
        List<ProjectRecord2> records = new List<ProjectRecord2>();
        if (draft == null)
        {
            return new List<ProjectRecord2>();
        }

        foreach (IRecordStamp stamp in draft.GetTagsOrEmpty())
        {
            if (stamp == null)
            {
                continue;
            }

            ProjectRecord2 record = new ProjectRecord2();
            record.SetId((long)stamp.GetContext());
            record.SetOwner(stamp.OwnerValue());
            record.SetModifiedDate(stamp.ModifiedDateValue());
            record.SetTitle(stamp.TitleValue());
            records.Add(record);
        }
        return records;
    }

    private static string GetComponentName(List<ComponentInfo> components, long id)
    {
        return components.FirstOrDefault(component => component.GetBuildingModelId() == id)?.GetNativeGuid() ?? string.Empty;
    }

    /// <summary>
    /// New files are discipline entries whose native GUID is not yet a key in the discipline
    /// properties; existing files are all property keys. An Offset of zero or less disables the
    /// check. For example, Offset 10, Scale 8 and 3 new files gives 10 &lt; 11, so the limit is
    /// exceeded and all four numbers go into the message.
    /// </summary>
    private static bool ExceedsFileLimit(PluginDocument document, out FormattedMessage error)
    {
        ViewSettings settings = document.GetSettings();
        int newFileCount = document.DisciplineSet.Entries
            .Select(file => file.GetNativeGuid())
            .ToList()
            .Count(key => !document.DisciplineSet.GetProperties().ContainsKey(key));
        int existingFileCount = document.DisciplineSet.GetProperties().Count;
        error = new FormattedMessage(string.Empty, Array.Empty<object>());
        if (settings.GetOffset() > 0 && settings.GetOffset() < newFileCount + settings.GetScale())
        {
            error = MessageCatalog.FromFourIntegers(settings.GetOffset(), settings.GetScale(), existingFileCount, newFileCount);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Nothing pending returns null. Otherwise the user is asked whether to continue, with the
    /// pending property values joined in the dialog text.
    /// </summary>
    private ExportResult ConfirmPendingProperties()
    {
        if (requestBatch.Properties == null || requestBatch.Properties.Count == 0)
        {
            return null;
        }

        ButtonResult? answer = MessageBoxHelper.QueryMessage(
            ResourceStrings.LookupString(-337364232),
            MessageCatalog.PropertiesChangeQuestion.ToPlainText(),
            MessageCatalog.FromText(string.Join(ResourceStrings.LookupString(-337332276), requestBatch.Properties.Values)).ToPlainText(),
            MessageCatalog.ContinueButton.ToPlainText(),
            MessageCatalog.CancelButton.ToPlainText());
        // A dialog that returns no value counts as a refusal, just like any answer other than Yes.
        if (answer.HasValue && answer.Value == ButtonResult.Yes)
        {
            foreach (KeyValuePair<string, string> property in requestBatch.Properties)
            {
                RaiseMessage(ProgressArgs.Create(MessageCatalog.PropertyNotSaved, property.Key, ResourceStrings.LookupString(-337332281)));
                // On Yes, each property is reported as not saved, but with a non-failed result,
                // and null lets the export go on.
                RaiseStatusChanged(new ValidationEventArgs(ExportResult.Create(false, string.Empty, null), property.Key, string.Empty));
            }
            return null;
        }

        // On any other answer, each property gets a FAILED status and the whole step fails with
        // SavingPropertiesFailed.
        foreach (KeyValuePair<string, string> property in requestBatch.Properties)
        {
            RaiseMessage(ProgressArgs.Create(new FormattedMessage(string.Empty, Array.Empty<object>()), property.Key, ResourceStrings.LookupString(-337332281)));
            RaiseStatusChanged(new ValidationEventArgs(
                ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.PropertyNotSaved, false, string.Empty),
                property.Key, string.Empty));
        }
        return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.SavingPropertiesFailed, false, string.Empty);
    }

    /// <summary>
    /// Returns either the created id with a null error or a null id with an error text; exceptions
    /// from the repository are logged and not rethrown. A null key is sent as an empty string.
    /// </summary>
    private static Tuple<LongId?, string> ResolveProjectId(PluginDocument document, string key)
    {
        try
        {
            if (key == null)
            {
                key = string.Empty;
            }
            IProjectRepository repository = PluginProvider.GetProjectContext().SessionEvent();
            return new Tuple<LongId?, string>(repository.CreateItem(document.Layout.Target, key), null);
        }
        catch (Exception e)
        {
            string errorMessage;
            // Only these two exception types add their own message to the user-facing text; every
            // other exception gets a fixed generic text.
            if (e is ExportException2 || e is RepositoryException)
            {
                errorMessage = ResourceStrings.LookupString(-337332686) + e.Message;
            }
            else
            {
                errorMessage = ResourceStrings.LookupString(-337332732);
            }
            Logger.LogError(string.Format(ResourceStrings.LookupString(-337332379), e.GetType()), e);
            return new Tuple<LongId?, string>(null, errorMessage);
        }
    }
    #endregion

    #region Execution

    /// <summary>
    /// The cast throws InvalidCastException when the document is not a T0. Any non-null result from
    /// the export step is returned at once after a Reset, and the upload never starts.
    /// </summary>
    public virtual ExportResult Execute(PluginDocument document, ScoreCalculator scores)
    {
        ExportResult result = ExportDocument((T0)document, scores);
        if (result != null)
        {
            Reset();
            return result;
        }
        IRequestHandler uploader = new ExportUploader(PluginProvider.GetProjectContext().ProgramLink(), document);
        try
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337359472), null);
            // Reports the Uploading message with the progress value that the score calculator
            // gives for the upload kind.
            ReportProgress(MessageCatalog.Uploading, scores.ScoreFor(ItemKind.Upload));
            result = uploader.Handle(document, requestBatch.Items);
        }
        catch (Exception e)
        {
            Logger.LogError(string.Format(ResourceStrings.LookupString(-337332379), e.GetType()), e);
            // Any exception during upload is turned into a CONNECTION_ERROR result instead of
            // propagating.
            result = ExportResult.CreateWithFileAndMessage(ExportStatus.CONNECTION_ERROR,
                MessageCatalog.FromItems(new IMessage[] { MessageCatalog.CalbedexConnectionFailed, MessageCatalog.ContactSupportIfPersists }), false, string.Empty);
        }
        finally
        {
            // Runs whether the upload succeeded, failed or threw, so the queue is always emptied
            // once the uploader has finished with the items.
            Reset();
        }
        return result;
    }

    /// <summary>
    /// A means to clean up after running the export.
    /// It clears the queued files, sends an empty progress update and resets the state on the UI context.
    /// </summary>
    public void Reset()
    {
        requestBatch.Reset();
        ReportProgress(new FormattedMessage(string.Empty, Array.Empty<object>()), null);
        ThreadingHelper.InvokeOnContext(OnReset, null);
    }

    /// <summary>
    /// Wraps the message and progress value in an ItemLocation, with the progress carried in
    /// LineNumber, and sends it as a PROCESSING result. Reset passes null progress together with an
    /// empty message.
    /// </summary>
    protected void ReportProgress(IMessage message, int? progress)
    {
        ItemLocation location = new ItemLocation();
        location.Message = message;
        location.LineNumber = progress;
        ExportResult result = ExportResult.CreateWithOptions(ExportStatus.PROCESSING, location);
        progressUpdated(this, new ValidationEventArgs(result, string.Empty, string.Empty));
    }

    /// <summary>
    /// Logs the status first. For FAILED contexts the logged text appends the context's
    /// ErrorMessage, and the file suffix is added only when the file text is non-empty. The args
    /// are forwarded to listeners even when they carry no context.
    /// </summary>
    protected void RaiseStatusChanged(ValidationEventArgs args)
    {
        if (args.GetContext() != null)
        {
            string message = args.GetContext().Status == ExportStatus.FAILED
                ? args.GetMessage() + ResourceStrings.LookupString(-337367599) + args.GetContext().ErrorMessage
                : args.GetMessage();
            IMessage file = args.GetContext().File;
            string fileText = file?.ToPlainText();
            Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337332322), message, args.GetContext().Status,
                !string.IsNullOrEmpty(fileText)
                    ? ResourceStrings.LookupString(-337332249) + args.GetContext().File.ToPlainText()
                    : string.Empty), null);
        }
        progressUpdated(this, args);
    }

    /// <summary>
    /// Forwards warnings and notices unchanged to the message listeners.
    /// </summary>
    protected void RaiseMessage(ProgressArgs args)
    {
        notificationReceived(this, args);
    }

    #endregion
}
