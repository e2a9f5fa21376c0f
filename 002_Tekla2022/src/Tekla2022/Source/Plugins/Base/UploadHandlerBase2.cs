/*
 * Abstract base for upload handlers typed by an upload session: it holds a ModelWorkspace batch of
 * file items, validates and version-prefixes them, checks the session's selection and server-side
 * model files, and then hands the batch to an upload client. Status and log notifications go to
 * listeners registered through lock-free add/remove methods. The private checks return null to
 * mean "continue" and a FAILED ExportResult to stop. RunUpload always ends in Cleanup, which
 * empties the batch, sends an empty processing status and runs the OnCleanup hook on the UI
 * thread.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;
using TalbeZa.Core.SharedCommands.MessageBoxCommands;
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;

public abstract class UploadHandlerBase2<T> where T : UploadSession
{
    /// <summary>
    /// Read only by ApplyVersionPrefixes, together with cadVersion, to prefix each file item.
    /// </summary>
    private readonly string pluginVersion;
    protected readonly CADVersion cadVersion;
    /// <summary>
    /// Shared work set for one upload: Handles are the file items that are validated and passed to
    /// the upload client, and Properties holds name conflicts. Cleanup resets it after every
    /// RunUpload.
    /// </summary>
    protected readonly ModelWorkspace batch;
    /// <summary>
    /// Backing delegate for status listeners, changed only through the compare-and-swap loops
    /// below.
    /// </summary>
    private EventHandler<ItemEventArgs> statusChanged;
    private EventHandler<Binding> logMessage;

    /// <summary>
    /// Per-document and per-sheet steps that derived handlers supply; the code in this class does
    /// not call them itself.
    /// </summary>
    public abstract ExportResult ProcessDocument(FileItem file, T session, IfcFileEntry document, ModelUploadData data);

    public abstract ExportResult ProcessDocumentAs(FileItem file, T session, string ifcConfiguration, IfcFileEntry document, ModelUploadData data);

    public abstract void UpdateDocument(FileItem file, T session, IfcFileEntry document, ModelUploadData data);

    public abstract List<PluginSettings2> GetRequiredFields();

    public abstract void DeleteDocument(FileItem file, T session, IfcFileEntry document);

    public abstract void ValidateDocument(FileItem file, T session, IfcFileEntry document, ModelUploadData data);

    public abstract void FinalizeDocument(FileItem file, T session, IfcFileEntry document, ModelUploadData data);

    public abstract ExportResult ProcessTarget(FileItem file, T session, SheetFileModel target, ModelUploadData data);

    public abstract void ReleaseTarget(FileItem file, T session, SheetFileModel target);

    protected UploadHandlerBase2(CADVersion version, string pluginVersion)
    {
        this.pluginVersion = pluginVersion;
        this.cadVersion = version;
        // Each handler owns a fresh batch, so handlers never share file items.
        this.batch = new ModelWorkspace();
    }

    /// <summary>
    /// Lock-free subscribe: builds the combined delegate from a snapshot and publishes it only if
    /// the field still holds that snapshot. If another thread changed it in between,
    /// CompareExchange returns the newer value and the loop retries with it, so no concurrent add
    /// or remove is lost.
    /// </summary>
    public void AddStatusListener(EventHandler<ItemEventArgs> value)
    {
        EventHandler<ItemEventArgs> utilized = this.statusChanged;
        EventHandler<ItemEventArgs> eventHandler;
        do
        {
            eventHandler = utilized;
            EventHandler<ItemEventArgs> value2 = (EventHandler<ItemEventArgs>)Delegate.Combine(eventHandler, value);
            utilized = System.Threading.Interlocked.CompareExchange(ref this.statusChanged, value2, eventHandler);
        }
        while (utilized != eventHandler);
    }

    /// <summary>
    /// Same retry loop as AddStatusListener, but with Delegate.Remove; removing a handler that was
    /// never added leaves the list as it was.
    /// </summary>
    public void RemoveStatusListener(EventHandler<ItemEventArgs> value)
    {
        EventHandler<ItemEventArgs> utilized = this.statusChanged;
        EventHandler<ItemEventArgs> eventHandler;
        do
        {
            eventHandler = utilized;
            EventHandler<ItemEventArgs> value2 = (EventHandler<ItemEventArgs>)Delegate.Remove(eventHandler, value);
            utilized = System.Threading.Interlocked.CompareExchange(ref this.statusChanged, value2, eventHandler);
        }
        while (utilized != eventHandler);
    }

    /// <summary>
    /// Lock-free subscribe for log listeners, using the same compare-and-swap retry as the status
    /// listeners.
    /// </summary>
    public void AddLogListener(EventHandler<Binding> value)
    {
        EventHandler<Binding> utilized = this.logMessage;
        EventHandler<Binding> eventHandler;
        do
        {
            eventHandler = utilized;
            EventHandler<Binding> value2 = (EventHandler<Binding>)Delegate.Combine(eventHandler, value);
            utilized = System.Threading.Interlocked.CompareExchange(ref this.logMessage, value2, eventHandler);
        }
        while (utilized != eventHandler);
    }

    public void RemoveLogListener(EventHandler<Binding> value)
    {
        EventHandler<Binding> utilized = this.logMessage;
        EventHandler<Binding> eventHandler;
        do
        {
            eventHandler = utilized;
            EventHandler<Binding> value2 = (EventHandler<Binding>)Delegate.Remove(eventHandler, value);
            utilized = System.Threading.Interlocked.CompareExchange(ref this.logMessage, value2, eventHandler);
        }
        while (utilized != eventHandler);
    }

    /// <summary>
    /// No-op hook for derived handlers to prepare for a selection.
    /// </summary>
    public virtual void OnInitialize(T selection)
    { }

    /// <summary>
    /// No-op hook that Cleanup runs through the UI dispatcher, so overrides may touch UI state.
    /// </summary>
    protected virtual void OnCleanup()
    { }

    /// <summary>
    /// Returns null by default, which the checks in this class use to mean no failure.
    /// </summary>
    protected virtual ExportResult CheckPrerequisites(T selection)
    {
        return null;
    }

    /// <summary>
    /// Two-stage gate. An invalid source license wins and yields InvalidLicense. Otherwise the
    /// TryGetError hook decides, and its message replaces the empty default. Returns true only when
    /// both pass.
    /// </summary>
    private bool CheckLicense(UploadSession upload, out CommandFactory.Message out_error)
    {
        out_error = new CommandFactory.Message(String.Empty, Array.Empty<object>());
        if (upload.Source.IsLicenseInvalid())
        {
            out_error = CommandFactory.InvalidLicense;
            Logger.LogInfo(out_error.FormatText(), null);
            return false;
        }

        // TryGetError returns true when there is no error, so false here means the hook reported a
        // problem in out_error.
        if (!this.TryGetError(out out_error))
        {
            Logger.LogWarning(string.Format(StringPool.GetString(744386681), out_error), null);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs the validator over every item. For each invalid result, it takes the first failure
    /// message that TryExtractMatch accepts and raises a FAILED status with that text as the note.
    /// An invalid result with no matching message raises nothing but still makes the method return
    /// false.
    /// </summary>
    private bool ValidateFiles(List<FileItem> list, EntityValidator2<FileItem> validator)
    {
        ArgumentChecks.NotNull(validator, StringPool.GetString(744386693), StringPool.GetString(744386741));

        List<ValidationResult> results = ValidatorExtensions.ValidateEach(validator, list);
        foreach (var vr in results)
        {
            if (!vr.IsValid)
            {
                string error_message = null;
                foreach (ValidationFailure vf in vr.Errors)
                {
                    if (SystemHelpers.TryExtractMatch(vf.ErrorMessage, ref error_message))
                        break;
                }

                if (!String.IsNullOrEmpty(error_message))
                {
                    var res_fail = ExportResult.Create(ExportStatus.FAILED, CommandFactory.Combine(new CommandFactory.IMessage[] { CommandFactory.ExportFailed, CommandFactory.CheckLogHint }), false, string.Empty);
                    this.RaiseStatusChanged(new ItemEventArgs(res_fail, error_message, String.Empty));
                }
            }
        }

        return !ValidatorExtensions.AnyInvalid(results);
    }

    /// <summary>
    /// Default: no error, with an empty message. Overrides return false and set out_error to block
    /// the upload.
    /// </summary>
    protected virtual bool TryGetError(out CommandFactory.Message out_error)
    {
        out_error = new CommandFactory.Message(String.Empty, Array.Empty<object>());
        return true;
    }

    /// <summary>
    /// Swaps the export file name for the generated name stored in the session's keyValues under
    /// the current name. When there is no entry, the name stays, generated_name is null and the log
    /// shows an empty string there.
    /// </summary>
    private void ReplaceFileSaveNameIfMatch(FileItem ex, UploadSession sns)
    {
        if (ex.Export.FileNameToExport == null)
            return;

        string file_name = ex.Export.FileNameToExport;
        string generated_name;
        if (sns.keyValues.TryGetValue(file_name, out generated_name))
            ex.Export.FileNameToExport = generated_name;

        Logger.LogInfo(StringPool.GetString(744390265) + file_name + StringPool.GetString(744390295) + generated_name + StringPool.GetString(744390280) + ex.Export.Guid, null);
    }

    /// <summary>
    /// Order matters: the batch must be non-empty, then pass PackageValidator; only then are
    /// version prefixes applied, so ProcessingValidator sees the prefixed items. The first failing
    /// stage logs fatally and stops the rest.
    /// </summary>
    private bool ValidateAllListsAreFilled(UploadSession sns)
    {
        if (this.batch.Handles.Count <= 0)
        {
            Logger.LogFatal(StringPool.GetString(744390313), null);
            return false;
        }

        if (!this.ValidateFiles(this.batch.Handles, new PackageValidator()))
        {
            Logger.LogFatal(StringPool.GetString(744390379), null);
            return false;
        }

        this.ApplyVersionPrefixes();

        if (!this.ValidateFiles(this.batch.Handles, new ProcessingValidator()))
        {
            Logger.LogFatal(StringPool.GetString(744390447), null);
            return false;
        }
        return true;
    }

    private void ApplyVersionPrefixes()
    {
        foreach (FileItem ex in this.batch.Handles)
        {
            ex.SetPrefixBasedOnPluginVersion(cadVersion, pluginVersion);
        }
    }

    /// <summary>
    /// Selection checks in order: no layout rule means nothing is selected; too many missing sheets
    /// fails through IsError; an invisible session or one without Options passes with null.
    /// Otherwise the server model files are checked.
    /// </summary>
    private ExportResult GetFailedPluginResultIfSelectionIsInvalid(UploadSession sns)
    {
        if (sns.GetLayoutRule() == null)
        {
            Logger.LogFatal(StringPool.GetString(744390531) + Environment.NewLine + StringPool.GetString(744390572), null);
            return ExportResult.Create(ExportStatus.FAILED, CommandFactory.NoSelection, false, string.Empty);
        }

        CommandFactory.Message ex;
        if (IsError(sns, out ex))
        {
            return ExportResult.Create(ExportStatus.FAILED, ex, false, string.Empty);
        }

        if (!sns.GetIsVisible())
            return null;

        if (sns.Options == null)
        {
            Logger.LogFatal(StringPool.GetString(744390605), null);
            return null;
        }

        Logger.LogWarning(StringPool.GetString(744389683), null);
        var plus_result = this.CheckServerModelFiles(sns);

        // The (object) casts make this a reference comparison, bypassing any overloaded equality
        // operator on ExportResult.
        if ((object)plus_result != (object)ExportResult.ForProgress(false, string.Empty, null))
            return plus_result;

        // An existing minimum revision means the project was already handled, so no rename call is
        // made.
        LongId? revision = sns.GetMinRevision();
        if (revision.HasValue)
            return null;

        Tuple<LongId?, string> renamed = TryRenameProject(sns, sns.GetLabel());
        if (renamed.Item2 != null)
        {
            return ExportResult.Create(ExportStatus.FAILED, new CommandFactory.Message(renamed.Item2, Array.Empty<object>()), false, string.Empty);
        }

        // Stores the revision returned by the rename. This is reached only when Item2 is null,
        // that is, when RenameProject did not throw.
        sns.SetMinRevision(renamed.Item1);
        return null;
    }

    /// <summary>
    /// Sends a summary of every session item to the project repository and reads back a thread of
    /// results. A non-empty thread text fails the check and becomes the message. Each comment is
    /// mapped back to its item's native guid; any tags also fail it, with one FAILED status per
    /// tag, while aliases are only logged. Example: empty text and one comment with two tags gives
    /// two FAILED events and a FAILED result carrying ExportFailed.
    /// </summary>
    private ExportResult CheckServerModelFiles(UploadSession sns)
    {
        IProjectRepository repository = ServiceLocator2.GetInstance().GetProjectRepository();
        List<FileUploadItem> items = sns.GetAllItems();
        List<UploadSummary> summaries = this.CreateSummaries(items);
        CommentThread thread = repository.GetModelFiles(sns.StartTicks, summaries);

        if (thread != null)
        {
            bool failed = !EnumUtils.IsEmptyOrNull(thread.GetText());
            // When only tags caused the failure, the returned message stays the generic
            // ExportFailed.
            CommandFactory.IMessage message = failed ? (CommandFactory.Message)thread.GetText() : CommandFactory.ExportFailed;
            if (thread.GetComments().Any() || failed)
            {
                foreach (ItemMetadata meta in thread.GetComments())
                {
                    string name = FindNativeGuid(items, meta.GetTimestamp());
                    if (meta.GetTags().Any())
                    {
                        failed = true;
                        foreach (string tag in meta.GetTags())
                        {
                            this.RaiseStatusChanged(new ItemEventArgs(ExportResult.Create(ExportStatus.FAILED, new CommandFactory.Message(tag, Array.Empty<object>()), false, string.Empty), name, string.Empty));
                        }
                    }

                    foreach (string alias in meta.GetAliases())
                    {
                        this.RaiseLogMessage(Binding.Create(new CommandFactory.Message(alias, Array.Empty<object>()), name, StringPool.GetString(744389718)));
                    }
                }

                if (failed)
                    return ExportResult.Create(ExportStatus.FAILED, message, false, string.Empty);
            }
        }

        // Reached when there is no thread or nothing failed; it ensures a minimum revision in the
        // same way as the selection check.
        LongId? revision = sns.GetMinRevision();
        if (revision.HasValue)
            return null;

        Tuple<LongId?, string> renamed = TryRenameProject(sns, sns.GetLabel());
        if (renamed.Item2 != null)
        {
            return ExportResult.Create(ExportStatus.FAILED, new CommandFactory.Message(renamed.Item2, Array.Empty<object>()), false, string.Empty);
        }

        sns.SetMinRevision(renamed.Item1);
        return null;
    }

    /// <summary>
    /// Builds one summary per item in input order. The folder's TargetId goes into BytesTotal, or
    /// -1 when absent. The building model id goes into BytesSent, which lets FindNativeGuid map
    /// server comments back to items by that id.
    /// </summary>
    private List<UploadSummary> CreateSummaries(List<FileUploadItem> items)
    {
        return items.Select(item =>
        {
            UploadSummary summary = new UploadSummary { Name = item.Folder.Name };
            LongId? targetId = item.Folder.TargetId;
            LongId total = targetId.HasValue ? targetId.GetValueOrDefault() : (LongId)(-1L);
            summary.SetBytesTotal((long)total);
            summary.SetIsComplete(item.Folder.IsLocked());
            summary.SetBytesSent(item.GetBuildingModelId());
            summary.SetItems(GetFileEntries(item.Folder));
            return summary;
        }).ToList();
    }

    /// <summary>
    /// A null record gives an empty list, and null profiles are skipped, so each entry has all four
    /// fields copied from a real profile.
    /// </summary>
    private static List<FileEntry3> GetFileEntries(ModelRecord2 record)
    {
        List<FileEntry3> entries = new List<FileEntry3>();
        if (record == null)
            return new List<FileEntry3>();

        foreach (IUserProfile profile in record.GetSelections())
        {
            if (profile == null)
                continue;

            FileEntry3 entry = new FileEntry3();
            entry.SetFolderId((long)profile.GetProjectId());
            entry.SetMetadata(profile.GetMetadata());
            entry.SetModified(profile.GetLastUpdated());
            entry.SetGuid(profile.GetGuid());
            entries.Add(entry);
        }
        return entries;
    }

    /// <summary>
    /// Sends the batch handles through an UploadSession2 built from the upload client and the
    /// session. Any exception becomes a CONNECTION_ERROR result combining ConnectionFailed with the
    /// log hint, instead of propagating. The finally block runs Cleanup on both paths, so the batch
    /// is always emptied afterwards.
    /// </summary>
    public virtual ExportResult RunUpload(UploadSession sns, UploadOptions options)
    {
        ExportResult res = default;

        IQueryHandler upl = new UploadSession2(ServiceLocator2.GetInstance().GetUploadClient(), sns);

        try
        {
            Logger.LogInfo(StringPool.GetString(744392370), null);

            // Reports the start with the progress position taken from the options' ProgressStart
            // value.
            this.RaiseProcessing(CommandFactory.ProcessingStarted, options.GetValue(OptionKey.ProgressStart));
            res = upl.Resolve(sns, this.batch.Handles);
        }
        catch (Exception ex)
        {
            Logger.LogFatal(string.Format(StringPool.GetString(744389703), ex.GetType()), ex);
            res = ExportResult.Create(ExportStatus.CONNECTION_ERROR, CommandFactory.Combine(new CommandFactory.IMessage[] { CommandFactory.ConnectionFailed, CommandFactory.CheckLogHint }), false, string.Empty);
        }
        finally
        {
            this.Cleanup();
        }
        return res;
    }

    /// <summary>
    /// Matches on the building model id that CreateSummaries sent as BytesSent. It returns an empty
    /// string when no item matches, so status events then carry an empty name.
    /// </summary>
    private static string FindNativeGuid(List<FileUploadItem> list, long guid)
    {
        var i = list.FirstOrDefault(item => item.GetBuildingModelId() == guid);
        return i?.GetNativeGuid() ?? string.Empty;
    }

    public void Cleanup()
    {
        this.batch.Reset();

        // An empty message with a null index tells status listeners that processing has ended.
        this.RaiseProcessing(new CommandFactory.Message(String.Empty, Array.Empty<object>()), null);

        UiDispatcher2.InvokeOnUiThread(() => this.OnCleanup(), null);
    }

    /// <summary>
    /// Wraps the message and optional progress index in a PROCESSING result and sends it directly
    /// to the status listeners, without logging.
    /// </summary>
    protected void RaiseProcessing(CommandFactory.IMessage u, int? ind)
    {
        SelectionHolder round = new SelectionHolder()
        {
            Target = u,
            Index = ind
        };

        var o = ExportResult.WithStatus(ExportStatus.PROCESSING, round);
        this.statusChanged.Invoke(this, new ItemEventArgs(o, string.Empty, string.Empty));
    }

    /// <summary>
    /// Logs a warning for each event that carries a result before forwarding it. For FAILED
    /// results, the note is followed by a separator and the result's file name, and the payload
    /// text is appended only when it is non-empty.
    /// </summary>
    protected void RaiseStatusChanged(ItemEventArgs extnt)
    {
        if (extnt.GetItem() != null)
        {
            string fatal_err = extnt.GetItem().Status == ExportStatus.FAILED
                ? extnt.GetNote() + StringPool.GetString(744417011) + extnt.GetItem().FileName
                : extnt.GetNote();

            var er = extnt.GetItem().Payload;
            string er_text = er?.FormatText();
            Logger.LogWarning(string.Format(StringPool.GetString(744389820), fatal_err, extnt.GetItem().Status, !string.IsNullOrEmpty(er_text) ? StringPool.GetString(744389829) + extnt.GetItem().Payload.FormatText() : string.Empty), null);
        }
        this.statusChanged.Invoke(this, extnt);
    }

    protected void RaiseLogMessage(Binding info)
    {
        this.logMessage.Invoke(this, info);
    }

    /// <summary>
    /// Counts scene sheets whose native guid is missing from the key map. It fails when the rule
    /// allows failures (more than zero) and that allowance is below the missing count plus the
    /// known failures. Example: allowed 3, known 1, missing 3 gives 3 &lt; 4, so it is an error;
    /// allowed 0 turns the check off. The caller must ensure the layout rule is non-null first.
    /// </summary>
    private static bool IsError(UploadSession sns, out CommandFactory.Message out_arg)
    {
        ChunkInfo sns_fail = sns.GetLayoutRule();
        int count_err = sns.Scene.Sheets.Select(sheet => sheet.GetNativeGuid()).ToList().Count(key => !sns.Scene.GetKeyMap().ContainsKey(key));
        int total = sns.Scene.GetKeyMap().Count;
        out_arg = new CommandFactory.Message(string.Empty, Array.Empty<object>());

        if (sns_fail.GetAllowedFailures() > 0 && sns_fail.GetAllowedFailures() < count_err + sns_fail.GetKnownFailures())
        {
            out_arg = CommandFactory.CreateFromFourInts(sns_fail.GetAllowedFailures(), sns_fail.GetKnownFailures(), total, count_err);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Null when the batch has no name conflicts. Otherwise it asks the user whether to go on with
    /// the conflicting names listed.
    /// </summary>
    private ExportResult TryToGetAFailedResultIfRunningInvalidationProcess()
    {
        if (this.batch.Properties == null || this.batch.Properties.Count == 0)
            return null;

        MessageBoxChoice? who_dou = MessageBoxService.ShowDialog(StringPool.GetString(744419802), CommandFactory.RenameConfirmationText.ToDisplayText(),
                        CommandFactory.CreateFromString(string.Join(StringPool.GetString(744389870), this.batch.Properties.Values)).ToDisplayText(),
                        CommandFactory.NoButton.FormatText(), CommandFactory.YesButton.FormatText());

        // Only an explicit Confirm continues; a dismissed dialog (no value) or any other choice
        // falls through to the failure branch.
        if (who_dou.HasValue && who_dou.Value == MessageBoxChoice.Confirm)
        {
            foreach (KeyValuePair<string, string> git in this.batch.Properties)
            {
                this.RaiseLogMessage(Binding.Create(CommandFactory.FileNameConflict, git.Key, StringPool.GetString(744389861)));
                // On confirmation each conflicting file is logged with FileNameConflict and gets a
                // progress status, and null lets the upload go on.
                this.RaiseStatusChanged(new ItemEventArgs(ExportResult.ForProgress(false, string.Empty, null), git.Key, string.Empty));
            }
            return null;
        }

        // On refusal each conflicting file is marked FAILED with FileNameConflict, and the whole
        // run returns ExportAborted.
        foreach (KeyValuePair<string, string> b in this.batch.Properties)
        {
            this.RaiseLogMessage(Binding.Create(new CommandFactory.Message(string.Empty, Array.Empty<object>()), b.Key, StringPool.GetString(744389861)));
            this.RaiseStatusChanged(new ItemEventArgs(ExportResult.Create(ExportStatus.FAILED, CommandFactory.FileNameConflict, false, string.Empty), b.Key, string.Empty));
        }

        return ExportResult.Create(ExportStatus.FAILED, CommandFactory.ExportAborted, false, string.Empty);
    }

    /// <summary>
    /// Renames the session's project to the given label, treating a null label as empty, and
    /// returns the new revision with a null error. Any exception, including one from a null
    /// Options, is caught and returns a null revision with an error text. Callers treat a non-null
    /// Item2 as failure.
    /// </summary>
    private static Tuple<LongId?, string> TryRenameProject(UploadSession sns, string dou)
    {
        try
        {
            if (dou == null)
                dou = string.Empty;

            IProjectRepository fin = ServiceLocator2.GetInstance().GetProjectRepository();
            return new Tuple<LongId?, string>(fin.RenameProject(sns.Options.ProjectId, dou), null);
        }
        catch (Exception ex)
        {
            string bad;
            // Service and connection failures include the exception's message after the prefix;
            // all other exceptions get one generic text.
            if (ex is ServiceFailureException || ex is ConnectionException)
                bad = string.Concat(StringPool.GetString(744389904), ex.Message);
            else
                bad = StringPool.GetString(744389926);
            Logger.LogFatal(string.Format(StringPool.GetString(744389703), ex.GetType()), ex);
            return new Tuple<LongId?, string>(null, bad);
        }
    }
}
