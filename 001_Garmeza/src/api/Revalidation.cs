/*
 * Builds, lists and validates export jobs (called licenses here) for the current upload session.
 * It draws on three sources: project groups from each deploy target's web API, plugin items from
 * the host or the session repository, and export records from the project store. GetListLicense
 * merges these into ExportJob objects matched on Revision. AssignLicense picks one job, either
 * from the stored export record or from the repository's root item, and validates it through
 * SetValidateMessageForLicense. ShowLicenseSelector feeds GetOpenCommands into a web view and
 * returns the job the user picks. Remote failures are logged and swallowed, so callers get empty
 * lists or null instead of exceptions.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.RPC.Commands;
using TalbeZa.Core.SharedCommands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

internal sealed class HandleCache
{
    private readonly IUploadSessionView _applicationContext;

    public HandleCache(IUploadSessionView applicationContext)
    {
        // Every other member uses _applicationContext without a null check, so a null context is
        // rejected here.
        _applicationContext = applicationContext ?? throw new ArgumentNullException(ResourceStrings.LookupString(-337376902));
    }

    /// <summary>
    /// Asks the context for the session model on each call rather than keeping it in a field.
    /// </summary>
    private IProjectContext GetSession()
    {
        return _applicationContext.GetSessionModel();
    }

    /// <summary>
    /// Method Find Adjust License.
    /// </summary>
    /// <returns>The adjust license.</returns>
    private ExportJob FindAdjustLicense()
    {
        // With no stored export record there is no local state to restore, so the job comes from
        // the server's root item instead.
        var record = GetCurrentExportRecord();
        if (record == null)
        {
            return GetNewLicenseFromServerForTekla();
        }

        var snapshot = GetSession().SessionEvent().GetSnapshot();

        var timeStamp = snapshot?.GetTimestamp();

        var createdAt = record.GetCreated();

        // The lifted comparison is false when the snapshot or its timestamp is null, so a missing
        // snapshot falls through to the stored record.
        bool isUpToDate = timeStamp >= createdAt;

        // The server item wins when the snapshot is at least as recent as the record, e.g.
        // snapshot timestamp 5 against record creation 3; with timestamp 2 against creation 3 the
        // record is used.
        if (snapshot != null
            && snapshot.GetTimestamp().HasValue
            && isUpToDate)
        {
            return GetNewLicenseFromServerForTekla();
        }

        // The record's size is compared with the project's Revision; if no fetched project group
        // matches, there is nothing to attach the record to and null is returned.
        var project = GetAllProjects()?.Find(p => p.Revision == record.GetSize());

        if (project == null)
        {
            return null;
        }

        var calbedexLicense = new ExportJob(project);

        // The record's stored values are layered over the job built from the project group.
        calbedexLicense.LoadFromSource(record);

        return calbedexLicense;
    }

    public ExportJob AssignLicense()
    {
        // Null comes back both when no job is found and when it fails validation, and callers
        // cannot tell these cases apart.
        var calbedexLicense = FindAdjustLicense();

        if (!ValidateProjectLicense(calbedexLicense))
        {
            return null;
        }

        return calbedexLicense;
    }

    public bool ValidateProjectLicense(ExportJob calbedexLicense)
    {
        var validationResult = SetValidateMessageForLicense(_applicationContext, calbedexLicense);

        return validationResult.IsSuccess();
    }

    /// <summary>
    /// Status values: Failure for a null context or job, Cancelled for the lock rule below, a
    /// validation result when the validator rejects the job, otherwise Success; SelectedLicense
    /// switches on these.
    /// </summary>
    public static OperationResult SetValidateMessageForLicense(IUploadSessionView applicationContext, ExportJob calbedexLicense)
    {
        if (applicationContext == null || calbedexLicense == null)
        {
            return OperationResult.Failure();
        }

        // All three conditions must hold: a locked job still passes this check when MFA is present
        // or when it does not require an upload.
        if (calbedexLicense.GetIsLocked() && !applicationContext.HasMfaAuthentication() && calbedexLicense.RequiresUpload())
        {
            return OperationResult.Cancelled();
        }

        var validationResult = ValidationExtensions.ValidateSingle(new ExportJobValidator(), calbedexLicense);
        if (!validationResult.IsValid)
        {
            return OperationResult.FromValidation(validationResult);
        }

        return OperationResult.Success();
    }

    public List<ExportJob> GetListLicense()
    {
        List<ProjectGroup> listProject = GetAllProjects();
        // Outside Revit, project groups flagged for Revit are dropped.
        if (ValidationState.GetProgramType() != CadProgram.Revit)
        {
            listProject = listProject.Where(project => !project.Items.Contains(Flag.Revit)).ToList();
        }

        // Because of the filter above, this can only be true when running in Revit, so export
        // records are fetched only there.
        bool hasRevitProjects = listProject.Exists(project => project.Items.Contains(Flag.Revit));

        List<ExportRecord> exportRecords = new List<ExportRecord>();
        if (hasRevitProjects)
        {
            exportRecords = GetExportRecords();
        }

        List<IPluginItem> licenses = new List<IPluginItem>();
        // Items from the host are preferred; the session repository is queried only when no host
        // exists or the host call failed or reported nothing.
        List<KeyValuePair<string, IPluginItem>> hostLicenses = GetHostLicenses(out bool found);
        if (found)
        {
            hostLicenses.ForEach(item => licenses.Add(item.Value));
        }
        else
        {
            licenses = GetProjectAllPagination();
        }

        List<ExportJob> returnLicenses = new List<ExportJob>();
        // With no plugin items and no export records the list is empty, even when project groups
        // were fetched.
        if (licenses.Count + exportRecords.Count <= 0)
        {
            return returnLicenses;
        }

        // One job per project group is seeded first so that plugin items can merge into them by
        // Revision.
        returnLicenses.AddRange(listProject.Select(project => new ExportJob(project)));

        foreach (var license in licenses)
        {
            //Find existing license and use that license otherwise create a new one.
            var calbedexLicense = returnLicenses.Find(item => item.Revision == (long)license.GetItemContext())
                                ?? new ExportJob(license);
            // The plugin item's values are loaded over the matched or newly created job.
            calbedexLicense.LoadFromRequest(license);
            // When no pair matches, Find yields a default pair whose Key is null; in the
            // repository fallback hostLicenses is null. Both cases end up as an empty file name.
            string fileName = hostLicenses?.Find(pair => pair.Value.GetItemContext().GetValue() == calbedexLicense.Kind?.GetValue()).Key;
            calbedexLicense.SetFileName(fileName ?? string.Empty);
            // A job seeded from a project group already has its Id in the list and is not added
            // again; a job with Id 0 is appended even if another job already has Id 0.
            if (!returnLicenses.Select(item => item.Id).Contains(calbedexLicense.Id) || calbedexLicense.Id == 0)
            {
                returnLicenses.Add(calbedexLicense);
            }
        }

        foreach (var record in exportRecords)
        {
            // Records with no job of matching Revision are dropped.
            returnLicenses.Find(item => item.Revision == record.GetSize())?.LoadFromSource(record);
        }

        // Descending order on a bool puts enabled jobs first; jobs within each group are sorted by
        // name.
        return returnLicenses.OrderByDescending(item => item.GetIsEnabled()).ThenBy(item => item.Name).ToList();
    }

    /// <summary>
    /// Returns null and sets found to false when the session has no host or the host call throws.
    /// </summary>
    private List<KeyValuePair<string, IPluginItem>> GetHostLicenses(out bool found)
    {
        List<KeyValuePair<string, IPluginItem>> hostLicenses = null;
        bool isFound = false;
        try
        {
            IPluginHost host = GetSession().Credentials();
            if (host != null)
            {
                Logger.LogInfo(ResourceStrings.LookupString(-337376915), null);
                // The host reports through isFound whether it had items.
                hostLicenses = host.GetHostItems(out isFound);
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337376957) + ex.Message, ex);
            isFound = false;
        }

        found = isFound;
        return hostLicenses;
    }

    /// <summary>
    /// Any exception is logged and the empty list created above is returned.
    /// </summary>
    private List<IPluginItem> GetProjectAllPagination()
    {
        var projects = new List<IPluginItem>();
        try
        {
            Logger.LogInfo(ResourceStrings.LookupString(-337376869), null);
            projects = GetSession().SessionEvent().GetItems();
        }
        catch (RemoteXmlClient.ClientException ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337376775), ex);
        }
        catch (RemoteXmlClient.ValidationException2 ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337376828), ex);
        }
        catch (RemoteXmlClient.OperationCanceled ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337377156), ex);
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337377098), ex);
        }

        return projects;
    }

    /// <summary>
    /// Empty when the session has no project store or the call fails.
    /// </summary>
    private List<ExportRecord> GetExportRecords()
    {
        var records = new List<ExportRecord>();
        try
        {
            string token = _applicationContext.GetAuthToken();
            IProjectStore projectStore = GetSession()?.ProjectStore();
            if (projectStore == null)
            {
                return records;
            }

            Logger.LogInfo(ResourceStrings.LookupString(-337377048), null);
            records = projectStore.GetExportRecords(token);
        }
        catch (RemoteXmlClient.ClientException ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337377072), ex);
        }
        catch (RemoteXmlClient.ValidationException2 ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337376480), ex);
        }
        catch (RemoteXmlClient.OperationCanceled ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337376415), ex);
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337376356), ex);
        }

        return records;
    }

    /// <summary>
    /// Each deploy target is queried separately; a target that throws is logged and skipped, so the
    /// others still contribute.
    /// </summary>
    private List<ProjectGroup> GetAllProjects()
    {
        var projects = new List<ProjectGroup>();
        foreach (UploadSpec spec in _applicationContext.GetSessionOptions().GetDeployTargets())
        {
            try
            {
                CadProgram program = ValidationState.GetProgramType();
                IPluginWebApi webApi = _applicationContext.GetSessionModel().CreateProgramLink(program, spec.Key);
                Logger.LogInfo(ResourceStrings.LookupString(-337376293), null);
                projects.AddRange(webApi.GetAllProjects());
            }
            catch (RemoteXmlClient.ClientException ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337376707), ex);
            }
            catch (RemoteXmlClient.ValidationException2 ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337376650), ex);
            }
            catch (RemoteXmlClient.OperationCanceled ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337376585), ex);
            }
            catch (Exception ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337376527), ex);
            }
        }

        return projects;
    }

    /// <summary>
    /// The callback stores a job and schedules the close only if SelectedLicense accepts it; a
    /// rejected pick leaves the view open.
    /// </summary>
    public ExportJob ShowLicenseSelector(IWebViewHost host)
    {
        if (host == null)
        {
            Logger.LogError(ResourceStrings.LookupString(-337378007), null);
            return null;
        }

        ExportJob selectedLicense = null;
        ImportOptions importOptions = GetOpenCommands(license =>
        {
            if (!SelectedLicense(license))
            {
                return;
            }

            selectedLicense = license;
            host.ScheduleClose();
        });

        IWebViewHost2 plugin = host.RegisterPlugin<ImportOptions>(importOptions);
        if (plugin == null)
        {
            Logger.LogError(ResourceStrings.LookupString(-337377980), null);
            return null;
        }

        Logger.LogDebug(ResourceStrings.LookupString(-337377903), null);
        // The method returns whatever the callback has captured by the time SafeLaunchPlugin
        // returns, or null if no valid pick was made by then.
        host.SafeLaunchPlugin(plugin);
        return selectedLicense;
    }

    /// <summary>
    /// Calls GetListLicense on every call, so each call fetches projects, items and records again.
    /// </summary>
    public ImportOptions GetOpenCommands(Action<ExportJob> onSelected)
    {
        List<ExportJob> licenses = GetListLicense();
        string key = _applicationContext.GetSessionOptions().GetInstanceUrl();
        ProjectSelectorPage licenseView = new ProjectSelectorPage(onSelected, licenses, key);
        ImportOptions result = licenseView.GetStructure();
        // The page may report no items; a list is supplied so the two commands below can be added.
        result.SetItems(result.GetItems() ?? new List<ServiceCommands>());
        WebViewSharedCommands sharedCommands = new WebViewSharedCommands
        {
            WebViewSharedCommandsBehaviour = new ValueNotifier()
        };
        // Shared and session commands are appended after the page's own items.
        result.GetItems().Add(sharedCommands);
        result.GetItems().Add(new SessionCommands());
        return result;
    }

    /// <summary>
    /// Selected License After Clicked.
    /// </summary>
    /// <returns><c>true</c>, if checking license passed, <c>false</c> otherwise.</returns>
    /// <param name="calbedexLicense">Calbedex license.</param>
    public bool SelectedLicense(ExportJob calbedexLicense)
    {
        if (calbedexLicense == null)
        {
            Logger.LogWarning(ResourceStrings.LookupString(-337377814), null);
            return false;
        }

        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337377845), calbedexLicense.Name, calbedexLicense.Id), null);
        OperationResult validationResult = SetValidateMessageForLicense(_applicationContext, calbedexLicense);
        OperationStatus licenseType = validationResult.GetStatus();
        // Only Success accepts the job; every other status shows or logs the reason and returns
        // false.
        switch (licenseType)
        {
            case OperationStatus.Success:
                return true;
            case OperationStatus.Cancelled:
                // Cancelled means a locked job that requires an upload while MFA is absent.
                MessageBoxOptions confirmBox = MessageBoxOptions.SecondaryBox;
                confirmBox.SetCaption(MessageCatalog.InvalidLicenseStatus.ToPlainText() + ResourceStrings.LookupString(-337367624) + MessageCatalog.InvalidLicenseStatusDetails.ToPlainText());
                MessageBoxHelper.ShowMessage(confirmBox);
                return false;
            case OperationStatus.Invalid:
                // The validation result is shown to the user, and its message is also logged when
                // it is not empty.
                ValidationReporter.ReportResult(validationResult.GetValidation(), MessageBoxOptions.PrimaryBox);
                MessageCatalog.FormattedMessage message = new MessageCatalog.FormattedMessage(ValidationReporter.GetValidationMessage(validationResult.GetValidation()), Array.Empty<object>());
                if (!message.IsEmpty())
                {
                    Logger.LogError(message.ToFormattedText(), null);
                }
                return false;
            case OperationStatus.Error:
                Logger.LogError(validationResult.GetCode(), null);
                MessageBoxOptions errorBox = MessageBoxOptions.PrimaryBox;
                errorBox.SetCaption(validationResult.GetMessage());
                MessageBoxHelper.ShowMessage(errorBox);
                return false;
            // Any other status, such as the one returned for a null job or context, is rejected
            // without a message.
            default:
                return false;
        }
    }

    private ExportJob GetNewLicenseFromServerForTekla()
    {
        IPluginItem currentItem = GetCurrentPluginItem();
        if (currentItem == null)
        {
            return null;
        }

        // The root item is linked to a project group by comparing its linked id with the group Id,
        // not its Revision.
        ProjectGroup project = GetAllProjects()?.Find(item => item.Id == currentItem.GetLinkedId());
        if (project == null)
        {
            return null;
        }

        var license = new ExportJob(project);
        license.LoadFromRequest(currentItem);
        return license;
    }

    private IPluginItem GetCurrentPluginItem()
    {
        IProjectRepository repository = GetSession().SessionEvent();
        Logger.LogDebug(MethodBase.GetCurrentMethod()?.Name + ResourceStrings.LookupString(-337378273), null);
        try
        {
            // The root item may be null; the debug line below then logs only the method name and
            // the fixed text.
            IPluginItem item = repository.GetRootItem();
            Logger.LogDebug(MethodBase.GetCurrentMethod()?.Name + ResourceStrings.LookupString(-337378184) + item?.Name, null);
            return item;
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337378214), ex);
        }

        return null;
    }

    private ExportRecord GetCurrentExportRecord()
    {
        try
        {
            // Null when the session has no project store, the store has no record, or the call
            // throws.
            return GetSession().ProjectStore()?.GetExportRecord(_applicationContext.GetAuthToken());
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337378125), ex);
        }

        return null;
    }
}

/// <summary>
/// Passing a null message makes the exception use LogTag in its place.
/// </summary>
internal sealed class ExportGenerationException : GenerationException
{
    /// <summary>
    /// The tag is looked up once, when the type is first used.
    /// </summary>
    private static readonly string LogTag = ResourceStrings.LookupString(-337271084);

    public ExportGenerationException(string message, ErrorCode2 context)
        : base(message ?? LogTag, context)
    {
    }
}
