/*
 * Exports a plugin document by running a fixed pipeline over the element groups built from its
 * packages: it validates names and items, reserves an upload id per file, uploads files that need
 * refreshing, and applies style descriptions. It then pushes folder and session settings to the
 * web API, validates labels, and has the document export its folders. Each stage returns a status,
 * and the first non-success stops the run. Any exception thrown inside the pipeline is mapped by
 * FromException to a message and an ExportStatus. Revision, file count and visibility are read
 * once in the constructor and shared by every later stage.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FileUploader = Calbedex.Plugins.Core.Client.BinaryStore.BinaryStoreService;

/// <summary>
/// Request handler that owns one export run; all web calls go through the injected IPluginWebApi,
/// and all file uploads go through a BinaryStoreService created per instance.
/// </summary>
internal sealed class ExportUploader : IRequestHandler
{
    /// <summary>
    /// Source of upload ids, filtered styles and the folder and session updates; it is used by the
    /// reserve, style and folder stages.
    /// </summary>
    private readonly IPluginWebApi webApi;
    private readonly FileUploader fileUploader;
    /// <summary>
    /// Document file count captured at construction; it is passed to GetFilteredFiles when style
    /// descriptions are fetched.
    /// </summary>
    private readonly long fileCount;
    /// <summary>
    /// Document revision captured at construction; it is sent with each upload-id request so the
    /// ids are tied to that revision.
    /// </summary>
    private readonly long revision;
    /// <summary>
    /// Visibility captured once; it is passed into every name and review validator, so all of them
    /// judge the document by the same flag.
    /// </summary>
    private readonly bool isVisible;

    public ExportUploader(IPluginWebApi api, PluginDocument document)
    {
        webApi = api;
        fileCount = document.FileCount;
        revision = document.GetRevision();
        // The uploader is bound to the current target's filter and given a 20-minute span; it is
        // built here so every file in the run shares it.
        fileUploader = new FileUploader(document.Context.CurrentTarget.GetFilter(), TimeSpan.FromMinutes(20.0));
        isVisible = document.IsVisible();
        // Only picks which of two text fragments goes into the log line below; visibility has no
        // other effect in the constructor.
        string visibility = isVisible ? ResourceStrings.LookupString(-337333728) : ResourceStrings.LookupString(-337333713);
        Logger.LogInfo(ResourceStrings.LookupString(-337333740) + visibility + ResourceStrings.LookupString(-337364304), null);
    }

    /// <summary>
    /// Runs the stages in a fixed order; later stages depend on earlier ones, since uploads need
    /// the ids reserved before them and the folder export runs last. It returns the success result
    /// built at the end only when every stage passes.
    /// </summary>
    public ExportResult Handle(PluginDocument document, List<ExportPackage> packages)
    {
        ExportResult2 result;
        Logger.LogInfo(ResourceStrings.LookupString(-337333648), null);
        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337333681), packages.Count), null);
        // Groups are built from the packages passed in, and every later stage works on this same
        // list, so changes made by one stage are seen by the next.
        List<ElementGroup> groups = ComponentGrouping.BuildGroups(document, packages);

        // Name validation runs before anything is sent to the server, so a failure here leaves no
        // remote state behind.
        if (!ValidateRequiredNames(groups))
        {
            Logger.LogError(ResourceStrings.LookupString(-337333595), null);
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.FromItems(new MessageCatalog.IMessage[]
            {
                MessageCatalog.ExportFailed,
                MessageCatalog.InvalidData,
                MessageCatalog.ContactSupport
            }), false, string.Empty);
        }

        // Item validation also runs before any remote call. Unlike the name check, it logs no
        // error of its own here.
        if (!ValidateItems(groups))
        {
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.FromItems(new MessageCatalog.IMessage[]
            {
                MessageCatalog.ExportFailed,
                MessageCatalog.InvalidData,
                MessageCatalog.ContactSupport
            }), false, string.Empty);
        }

        try
        {
            Logger.LogInfo(ResourceStrings.LookupString(-337333512), null);
            // Upload ids have to be on each loaded package before the tally check and the upload
            // that follow, because UploadFiles reads UploadId from each package.
            result = ReserveUploadIds(groups);
            if (result.GetStatus() != ExportStatus.SUCCESS)
            {
                return ToExportResult(result);
            }

            // The tally validator runs after ids are assigned, so it sees packages that already
            // carry their reserved ids.
            if (!ValidateTally(groups))
            {
                return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.FromItems(new MessageCatalog.IMessage[]
                {
                    MessageCatalog.ExportFailed,
                    MessageCatalog.InvalidData,
                    MessageCatalog.ContactSupport
                }), false, string.Empty);
            }

            result = UploadGroups(groups);
            if (result.GetStatus() != ExportStatus.SUCCESS)
            {
                return ToExportResult(result);
            }

            // The review check runs only after every file has been uploaded; a failure here
            // returns FAILED, but files already sent stay uploaded.
            if (!ValidateReview(groups))
            {
                return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.FromItems(new MessageCatalog.IMessage[]
                {
                    MessageCatalog.ExportFailed,
                    MessageCatalog.InvalidData,
                    MessageCatalog.ContactSupport
                }), false, string.Empty);
            }

            // Style descriptions are matched against the document's segments, and the metadata
            // changed here is sent to the server by UpdateFolders next.
            result = ApplyStyleDescriptions(document.Segments, groups);
            if (result.GetStatus() != ExportStatus.SUCCESS)
            {
                return ToExportResult(result);
            }

            result = UpdateFolders(groups);
            if (result.GetStatus() != ExportStatus.SUCCESS)
            {
                return ToExportResult(result);
            }

            // Labels are checked after the folder and session updates; if this check fails, those
            // updates have already gone to the server.
            if (!ValidateLabels(groups))
            {
                return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.FromItems(new MessageCatalog.IMessage[]
                {
                    MessageCatalog.ExportFailed,
                    MessageCatalog.InvalidData,
                    MessageCatalog.ContactSupport
                }), false, string.Empty);
            }

            // The final stage is handed to the document itself and returns a status handled the
            // same way as the other stages.
            result = document.Document.ExportFolders(groups);
            if (result.GetStatus() != ExportStatus.SUCCESS)
            {
                return ToExportResult(result);
            }
        }
        catch (Exception exception)
        {
            result = FromException(exception);
            return ToExportResult(result);
        }

        // A fully successful run returns 100 as its third argument, while the SUCCESS case in
        // ToExportResult passes null.
        return ExportResult.Create(false, string.Empty, 100);
    }

    /// <summary>
    /// For each group it asks the web API for one id per converted file and assigns them by
    /// position. Example: three files get ids [a, b, c], so file 0 takes a, file 1 takes b and file
    /// 2 takes c. A count mismatch stops the stage at that group with FAILED.
    /// </summary>
    private ExportResult2 ReserveUploadIds(List<ElementGroup> groups)
    {
        Logger.LogDebug(ResourceStrings.LookupString(-337333539), null);
        try
        {
            Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337343176), groups.Count), null);
            foreach (ElementGroup group in groups)
            {
                List<PackageFile> files = group.ConvertItems();
                Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337343225), files.Count, group.GetName()), null);
                // RowIndex is built from the file count, so the server is asked for exactly as
                // many ids as there are files in this group.
                List<string> uploadIds = webApi.GetRowValues(revision, new RowIndex(files.Count));
                // Assigning by position only works when both lists are the same length; otherwise
                // the stage stops here, and groups already handled keep their ids.
                if (uploadIds.Count != files.Count)
                {
                    Logger.LogError(ResourceStrings.LookupString(-337343145), null);
                    return new ExportResult2(MessageCatalog.ContactSupport, ExportStatus.FAILED);
                }
                for (int index = 0; index < uploadIds.Count; index++)
                {
                    files[index].GetLoadedPackage().UploadId = uploadIds[index];
                }
                // Called only after every file in the group has its id.
                group.ResetAll();
            }
        }
        catch (Exception exception)
        {
            Logger.LogError(ResourceStrings.LookupString(-337343065), exception);
            return FromException(exception);
        }

        return new ExportResult2(null, ExportStatus.SUCCESS);
    }

    /// <summary>
    /// Groups are uploaded one at a time in list order; the first exception ends the stage, and the
    /// files already sent stay uploaded.
    /// </summary>
    private ExportResult2 UploadGroups(List<ElementGroup> groups)
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337342996), null);
        try
        {
            foreach (ElementGroup group in groups)
            {
                Logger.LogDebug(ResourceStrings.LookupString(-337343032) + group.GetName() + ResourceStrings.LookupString(-337343439), null);
                List<PackageFile> files = group.ConvertItems();
                UploadFiles(files);
            }
        }
        catch (Exception exception)
        {
            Logger.LogError(ResourceStrings.LookupString(-337343463), exception);
            return FromException(exception);
        }

        return new ExportResult2(null, ExportStatus.SUCCESS);
    }

    /// <summary>
    /// Skips files whose GetRequiresRefresh is false. For each remaining file it reads the whole
    /// file into memory, computes a token from those bytes and uploads it under the bare file name.
    /// For example, a path ending in dir/part.bin is sent as part.bin, together with the id
    /// reserved earlier.
    /// </summary>
    private void UploadFiles(List<PackageFile> files)
    {
        foreach (PackageFile file in files.Where(c => c.GetRequiresRefresh()))
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337343383) + file.GetLoadedPackage().FileName + ResourceStrings.LookupString(-337343439), null);
            byte[] content = File.ReadAllBytes(file.GetFilePath());
            string token = HashHelper.ComputeToken(content);
            fileUploader.Upload(content, Path.GetFileName(file.GetFilePath()), file.GetLoadedPackage().UploadId, token);
        }
    }

    private ExportResult2 ApplyStyleDescriptions(List<ItemData> items, List<ElementGroup> groups)
    {
        // With no segments there is nothing to match, so the stage succeeds without calling the
        // web API.
        if (EnumHelpers.IsEmptyOrNullSequence(items))
        {
            Logger.LogInfo(ResourceStrings.LookupString(-337343409), null);
            return new ExportResult2(null, ExportStatus.SUCCESS);
        }

        Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337343311), items.Count), null);
        try
        {
            // Styles are fetched in one call for all segments and filtered by the captured file
            // count.
            List<DrawingStyle> styles = webApi.GetFilteredFiles(fileCount, items);
            ApplyDescriptions(groups, styles, items);
        }
        catch (Exception exception)
        {
            Logger.LogError(ResourceStrings.LookupString(-337343346), exception);
            return FromException(exception);
        }

        return new ExportResult2(null, ExportStatus.SUCCESS);
    }

    /// <summary>
    /// Builds the old-to-new description map once and applies it to the report data of every item
    /// in every group. An empty map ends the method early, so no metadata is touched.
    /// </summary>
    private void ApplyDescriptions(List<ElementGroup> groups, List<DrawingStyle> styles, List<ItemData> items)
    {
        Dictionary<string, string> descriptions = BuildDescriptionMap(items, styles);
        if (descriptions.Count == 0)
        {
            Logger.LogInfo(ResourceStrings.LookupString(-337343268), null);
            return;
        }

        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337343291), descriptions.Count), null);
        foreach (ElementGroup group in groups)
        {
            UpdateMetadata(group.GetItems().Select(x => x.ReportData)
                        .ToList(), descriptions);
        }
    }

    /// <summary>
    /// For each item it takes the first style with the same Name whose description differs from the
    /// item's title, and maps that title to the style's description. Example: an item named Wall
    /// titled Old, plus a style named Wall described New, gives Old → New; a style described Old is
    /// skipped.
    /// </summary>
    private static Dictionary<string, string> BuildDescriptionMap(List<ItemData> items, List<DrawingStyle> styles)
    {
        Dictionary<string, string> descriptions = new Dictionary<string, string>();
        foreach (ItemData item in items)
        {
            DrawingStyle? selected = styles.FirstOrDefault(style => style.Name == item.Name && style.GetDescription() != item.GetTitle());
            if (selected == null) continue;

            // Dictionary.Add throws on a key that is already present, so two items with the same
            // title and a matching style raise an exception that ApplyStyleDescriptions turns into
            // a failure result.
            descriptions.Add(item.GetTitle(), selected.GetDescription());
        }

        return descriptions;
    }

    /// <summary>
    /// Looks up each metadata entry by its current description. Using the map above, an entry
    /// described Old is set to New, and entries whose description is not a key are left unchanged.
    /// </summary>
    private static void UpdateMetadata(List<ItemMetadata> metadataList, Dictionary<string, string> descriptions)
    {
        foreach (ItemMetadata metadata in metadataList)
        {
            if (!descriptions.TryGetValue(metadata.GetDescription(), out string? description))
            {
                continue;
            }

            metadata.SetDescription(description);
            Logger.LogDebug(ResourceStrings.LookupString(-337342696) + metadata.GetTitle() + ResourceStrings.LookupString(-337342718) + metadata.GetDescription() + ResourceStrings.LookupString(-337342616) + description + ResourceStrings.LookupString(-337364304), null);
        }
    }

    /// <summary>
    /// For each group it sends the source settings first and then each session. An exception stops
    /// at that group and returns a mapped failure, and earlier groups stay updated on the server.
    /// </summary>
    private ExportResult2 UpdateFolders(List<ElementGroup> groups)
    {
        Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337342621), groups.Count), null);
        foreach (ElementGroup group in groups)
        {
            try
            {
                UpdateFolderSettings(group.GetSource());
                UpdateSessions(group.GetItems());
            }
            catch (Exception exception)
            {
                Logger.LogError(ResourceStrings.LookupString(-337342546) + group.GetName(), exception);
                return FromException(exception);
            }
        }

        Logger.LogInfo(ResourceStrings.LookupString(-337342472), null);
        return new ExportResult2(null, ExportStatus.SUCCESS);
    }

    /// <summary>
    /// A group without a source skips the settings update and only logs it. Otherwise the settings
    /// are sent with their timestamp, and the interval the server returns is applied back to the
    /// provider.
    /// </summary>
    private void UpdateFolderSettings(SettingsProvider? settings)
    {
        if (settings == null)
        {
            Logger.LogInfo(ResourceStrings.LookupString(-337342506), null);
            return;
        }

        Logger.LogDebug(ResourceStrings.LookupString(-337342929) + settings.Settings?.Target?.Name + ResourceStrings.LookupString(-337342964) + settings.Key + ResourceStrings.LookupString(-337364304), null);
        TimeInterval interval = webApi.UpdateFolderSettings(settings.Timestamp, settings.Settings);
        Logger.LogDebug(ResourceStrings.LookupString(-337342852), null);
        settings.ApplySnapshot(interval);
    }

    /// <summary>
    /// Each session is sent with its timestamp, report data and session id, and the returned
    /// interval is applied to that session before the next one is sent.
    /// </summary>
    private void UpdateSessions(List<ExportSession> sessions)
    {
        foreach (ExportSession selected in sessions)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337342929) + selected.ReportData?.Model?.Name + ResourceStrings.LookupString(-337342964) + selected.Key + ResourceStrings.LookupString(-337364304), null);
            TimeInterval interval = webApi.UpdateFolder(selected.Timestamp, selected.ReportData!, selected.GetSessionId());
            Logger.LogDebug(ResourceStrings.LookupString(-337342882), null);
            selected.ApplySnapshot(interval);
        }
    }

    /// <summary>
    /// Validates the loaded package of every converted file, group by group, and returns false at
    /// the first group that has any failure.
    /// </summary>
    private bool ValidateItems(List<ElementGroup> groups)
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337342792), null);
        ItemValidator2 validator = new ItemValidator2();
        foreach (ElementGroup group in groups)
        {
            List<PackageFile> files = group.ConvertItems();
            var list = files.Select(c => c.GetLoadedPackage())
                          .ToList();
            if (ValidationExtensions.HasFailures(ValidationExtensions.ValidateEach(validator, list)))
            {
                return false;
            }
        }

        return true;
    }

    private bool ValidateTally(List<ElementGroup> groups)
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337342824), null);
        ValidationTally validator = new ValidationTally();
        foreach (ElementGroup group in groups)
        {
            List<PackageFile> files = group.ConvertItems();
            var list = files.Select(c => c.GetLoadedPackage())
                          .ToList();
            if (ValidationExtensions.HasFailures(ValidationExtensions.ValidateEach(validator, list)))
            {
                return false;
            }
        }

        return true;
    }

    private bool ValidateRequiredNames(List<ElementGroup> groups)
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337342727), null);
        // The non-short-circuit & runs both the source and the session validators even when the
        // first one fails.
        return ValidateSources(groups, new RequiredNamesValidator(isVisible)) & ValidateSessions(groups, new ValidatorFactory(isVisible));
    }

    private bool ValidateReview(List<ElementGroup> groups)
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337342758), null);
        // Uses the same pattern as the name check, but with review validators; both halves are
        // evaluated every time.
        return ValidateSources(groups, new PolymorphicValidationRule(isVisible)) & ValidateSessions(groups, new ReviewValidator(isVisible));
    }

    /// <summary>
    /// Groups without a source are skipped. All() over no sources returns true, so a list with no
    /// sources passes.
    /// </summary>
    private static bool ValidateSources(List<ElementGroup> groups, EntityValidator2<SettingsProvider> validator)
    {
        return groups.Where(c => c.GetSource() != null)
            .Select(c => validator.Validate(c.GetSource()))
            .All(d => d.IsValid);
    }

    /// <summary>
    /// Only groups with at least one item are validated; each item goes through ValidateEach, and a
    /// single failure anywhere makes the result false.
    /// </summary>
    private static bool ValidateSessions(List<ElementGroup> groups, EntityValidator2<ExportSession> validator)
    {
        return groups.Where(c => c.GetItems().Any())
            .Select(c => ValidationExtensions.ValidateEach(validator, c.GetItems()))
            .All(c => !ValidationExtensions.HasFailures(c));
    }

    /// <summary>
    /// Checks each group's source and then its sessions with one label validator, in order. It logs
    /// the first invalid entry with its name and key and returns false at once; true is returned
    /// only when nothing fails.
    /// </summary>
    private bool ValidateLabels(List<ElementGroup> groups)
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337344201), null);
        TalLabelProvider validator = new TalLabelProvider();
        foreach (ElementGroup group in groups)
        {
            if (group.GetSource() != null && !validator.Validate(group.GetSource()).IsValid)
            {
                Logger.LogError(ResourceStrings.LookupString(-337344251) + group.GetSource().Settings?.Target?.Name + ResourceStrings.LookupString(-337342964) + group.GetSource().Key + ResourceStrings.LookupString(-337344152), null);
                return false;
            }

            foreach (ExportSession session in group.GetItems())
            {
                if (!validator.Validate(session).IsValid)
                {
                    Logger.LogError(ResourceStrings.LookupString(-337344161) + session.ReportData.GetTitle() + ResourceStrings.LookupString(-337342964) + session.Key + ResourceStrings.LookupString(-337344152), null);
                    return false;
                }
            }
        }

        Logger.LogInfo(ResourceStrings.LookupString(-337344068), null);
        return true;
    }

    /// <summary>
    /// Maps an exception to a user message and a status by testing its type in order, and the first
    /// match wins. Authentication failures become SERVER_REJECTED_AUTHENTICATION, and client
    /// validation errors become CRITICAL_FAILURE. Canceled operations, client errors, aggregate
    /// failures and any unknown type become CONNECTION_ERROR; the remaining handled types become
    /// FAILED.
    /// </summary>
    private static ExportResult2 FromException(Exception exception)
    {
        MessageCatalog.IMessage message;
        ExportStatus status;

        if (exception is PreconditionException preconditionException)
        {
            message = MessageCatalog.FromItems(new MessageCatalog.IMessage[]
            {
                MessageCatalog.InternalError,
                MessageCatalog.ExportFailed,
                MessageCatalog.ContactSupport
            });
            status = ExportStatus.FAILED;
            Logger.LogError(message.ToPlainText(), preconditionException);
        }
        else if (exception is AuthenticationException authenticationException)
        {
            message = MessageCatalog.FromItems(new MessageCatalog.IMessage[]
            {
                MessageCatalog.AuthenticationFailed,
                MessageCatalog.ContactSupport
            });
            status = ExportStatus.SERVER_REJECTED_AUTHENTICATION;
            Logger.LogError(message.ToPlainText(), authenticationException);
        }
        else if (exception is ExportException2 exportException)
        {
            message = MessageCatalog.FromItems(new MessageCatalog.IMessage[]
            {
                MessageCatalog.ExportError,
                MessageCatalog.ContactSupport
            });
            status = ExportStatus.FAILED;
            Logger.LogError(message.ToPlainText(), exportException);
        }
        else if (exception is ChangeDuringUploadException changeException)
        {
            message = MessageCatalog.ChangedDuringUpload;
            status = ExportStatus.FAILED;
            Logger.LogError(message.ToPlainText(), changeException);
        }
        else if (exception is UploadInProgressException inProgressException)
        {
            message = MessageCatalog.UploadInProgress;
            status = ExportStatus.FAILED;
            Logger.LogError(message.ToPlainText(), inProgressException);
        }
        else if (exception is RemoteXmlClient.OperationCanceled canceledException)
        {
            message = MessageCatalog.ConnectionTimeout;
            status = ExportStatus.CONNECTION_ERROR;
            Logger.LogError(message.ToPlainText(), canceledException);
        }
        else if (exception is RemoteXmlClient.ClientException clientException)
        {
            message = MessageCatalog.ConnectionFailed;
            status = ExportStatus.CONNECTION_ERROR;
            Logger.LogError(message.ToPlainText(), clientException);
        }
        else if (exception is RemoteXmlClient.ValidationException2 validationException)
        {
            message = MessageCatalog.FromItems(new MessageCatalog.IMessage[]
            {
                MessageCatalog.InternalError,
                MessageCatalog.ExportFailed
            });
            status = ExportStatus.CRITICAL_FAILURE;
            Logger.LogError(message.ToPlainText(), validationException);
        }
        else if (exception is AggregateFailure aggregateFailure)
        {
            message = MessageCatalog.ConnectionFailed;
            status = ExportStatus.CONNECTION_ERROR;
            Logger.LogError(ResourceStrings.LookupString(-337344099) + Environment.NewLine + ResourceStrings.LookupString(-337367599) + message.ToPlainText(), aggregateFailure);
        }
        else
        {
            message = MessageCatalog.UnknownError;
            status = ExportStatus.CONNECTION_ERROR;
            Logger.LogError(message.ToPlainText(), exception);
        }

        return new ExportResult2(message, status);
    }

    /// <summary>
    /// Turns an internal stage result into the handler's result type. SUCCESS gives a plain result,
    /// CRITICAL_FAILURE uses CreateFailure with the message, and every other status keeps both the
    /// status and the message.
    /// </summary>
    private ExportResult ToExportResult(ExportResult2 result)
    {
        Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337344012), result.GetStatus()), null);
        switch (result.GetStatus())
        {
            case ExportStatus.SUCCESS:
                return ExportResult.Create(false, string.Empty, null);
            case ExportStatus.CRITICAL_FAILURE:
                return ExportResult.CreateFailure(result.Message, string.Empty);
            default:
                return ExportResult.CreateWithFileAndMessage(result.GetStatus(), result.Message, false, string.Empty);
        }
    }
}
