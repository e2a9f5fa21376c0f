/*
 * Builds the per-user service set for a plugin session at construction: an API client for the CAD
 * program and descriptor title, a user service client, the user's session claims, a project
 * service and a session log entry. The project service is restored from a saved web view session
 * when the runtime does not authenticate by task and one is found; otherwise a new SessionState is
 * built from the current project. Later calls replace single services: RecordSession swaps the
 * project service, SetStatus the session service, and RefreshProject rebuilds the API client. The
 * getters return whatever the last setter stored.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Calbedex.Plugins.Core.Client.Shared.Models;
using NordeBex.ClientLib.UserService;

/// <summary>
/// Holds the services of the plugin session for the signed in user.
/// </summary>
internal sealed class PluginSessionManager : IServiceLocator
{
    private readonly IPluginRuntime pluginRuntime;

    private ICalbedexApiService apiService;

    private IProjectService projectService;

    private IWorkspaceService sessionService;

    private IWebViewSession fileService;

    private readonly UserServiceClient userServiceClient;

    /// <summary>
    /// The session claims for the user.
    /// </summary>
    private UserSessionClaims sessionClaims;

    /// <summary>
    /// Initializes a new instance of the <see cref="PluginSessionManager"/> class.
    /// </summary>
    public PluginSessionManager(IPluginRuntime pluginRuntime)
    {
        this.pluginRuntime = pluginRuntime;
        // The runtime's host name serves as the request id for the claims call, the web view
        // session, the SessionState and the LogEntry.
        string requestId = pluginRuntime.GetHostName();
        Logger.ToFileAndDebugBuild(StringTable.Get(-260694425));
        CadProgram cadProgram = ValidationState.GetProgramType();
        Descriptor descriptor = pluginRuntime.GetNavigation().Descriptor;
        this.SetApiService(this.GetApiServiceFor(cadProgram, descriptor.Title));
        // The API service has to be set before this line, because the logger is handed the value
        // read back through the getter.
        Logger.GetInstance().SetApiService(this.GetApiService());
        string userServicePath = pluginRuntime.GetNavigation().GetUserServicePath();
        this.userServiceClient = new UserServiceClient(StringTable.Get(-260694497) + userServicePath, null, pluginRuntime.GetNavigation().GetHttpHandler());

        Logger.ToFileAndDebugBuild("Calling for user session claims");

        // Claims are fetched before the try block below, which reads the user's Guid from them.
        ResponseSessionClaims response = this.GetUserServiceClient().GetSessionClaims(requestId);
        Logger.ToFileAndDebugBuild($"Got user session claims {response.Result}");
        this.SetSessionClaims(response.Value);
        bool hasProjectService = false;
        // Any exception while restoring the saved session, including one caused by missing claims
        // or user, is logged and swallowed, leaving hasProjectService false so the fallback below
        // runs.
        try
        {
            if (!pluginRuntime.GetNavigation().IsAuthenticationByTask())
            {
                this.SetFileService(SessionFactory.Create(this.GetSessionClaims().User.Guid, requestId, pluginRuntime.GetNavigation()));
                // Only a non-null session with a non-null bridge counts as restored; either being
                // null falls through to the fallback.
                if (this.GetFileService() != null)
                {
                    IProjectService savedProjectService = this.GetFileService().GetBridge();
                    if (savedProjectService != null)
                    {
                        Logger.ToFileAndDebugBuild("Found saved AuthenticationCodeFlow");
                        this.SetUpProjectService(savedProjectService);
                        hasProjectService = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogError("Failed getting AuthorizationCode service", ex);
        }

        if (hasProjectService == false)
        {
            // With no current project the id falls back to 0, so a SessionState is still created.
            LongId projectId = (LongId)(pluginRuntime.GetServices().GetCurrentProject()?.Id ?? 0L);
            descriptor = pluginRuntime.GetNavigation().Descriptor;
            string primary = descriptor.GetPrimary();
            this.SetUpProjectService(requestId, projectId, primary, cadProgram);
        }

        // The descriptor is read again from navigation here; the session service starts as a
        // LogEntry with empty status text and the descriptor's quinary value as detail.
        descriptor = pluginRuntime.GetNavigation().Descriptor;
        this.SetSessionService(new LogEntry(requestId, string.Empty, descriptor.GetQuinary(), null));
    }

    public ICalbedexApiService GetApiService()
    {
        return this.apiService;
    }

    private void SetApiService(ICalbedexApiService value)
    {
        this.apiService = value;
    }

    public IProjectService GetProjectService()
    {
        return this.projectService;
    }

    private void SetProjectService(IProjectService value)
    {
        this.projectService = value;
    }

    public IWorkspaceService GetSessionService()
    {
        return this.sessionService;
    }

    private void SetSessionService(IWorkspaceService value)
    {
        this.sessionService = value;
    }

    public IWebViewSession GetFileService()
    {
        return this.fileService;
    }

    private void SetFileService(IWebViewSession value)
    {
        this.fileService = value;
    }

    private UserServiceClient GetUserServiceClient()
    {
        return this.userServiceClient;
    }

    private UserSessionClaims GetSessionClaims()
    {
        return this.sessionClaims;
    }

    private void SetSessionClaims(UserSessionClaims value)
    {
        this.sessionClaims = value;
    }

    public ViewUser GetViewUser()
    {
        // Both claim getters return null when no claims were stored, instead of throwing.
        return this.GetSessionClaims()?.User;
    }

    public List<AuthenticationMethodReferenceEnum> GetAuthenticationMethods()
    {
        return this.GetSessionClaims()?.AuthenticationMethods;
    }

    public ICalbedexApiService GetApiServiceFor(CadProgram cadProgram, string title)
    {
        // Each call creates a new ViewerDataClient with a 20 minute TimeSpan; callers store it
        // through SetApiService.
        return new ViewerDataClient(this.pluginRuntime.GetHostName(), cadProgram, title, TimeSpan.FromMinutes(20));
    }

    /// <summary>
    /// Replaces the project service with a SessionState for the given id, taking the project name
    /// from navigation instead of from the descriptor used in the constructor fallback.
    /// </summary>
    internal void RecordSession(LongId projectId)
    {
        Logger.ToFileAndDebugBuild(string.Format(StringTable.Get(-260694703), MethodBase.GetCurrentMethod()?.Name, projectId));
        string hostName = this.pluginRuntime.GetHostName();
        string projectName = this.pluginRuntime.GetNavigation().GetProjectName();
        CadProgram cadProgram = ValidationState.GetProgramType();
        Logger.ToFileAndDebugBuild(string.Format(StringTable.Get(-260694674), projectName, cadProgram));
        this.SetProjectService(new SessionState(projectName, hostName, cadProgram, projectId));
    }

    private void SetUpProjectService(string requestId, LongId projectId, string name, CadProgram cadProgram)
    {
        Logger.ToFileAndDebugBuild(MethodBase.GetCurrentMethod()?.Name + StringTable.Get(-260694740));
        this.SetProjectService(new SessionState(name, requestId, cadProgram, projectId));
        Logger.ToFileAndDebugBuild(MethodBase.GetCurrentMethod()?.Name + StringTable.Get(-260694833));
        Logger.ToFile(MethodBase.GetCurrentMethod()?.Name + StringTable.Get(-260694885) + name + StringTable.Get(-260693922));
    }

    /// <summary>
    /// Adopts the restored project service as is, without creating a SessionState.
    /// </summary>
    private void SetUpProjectService(IProjectService savedProjectService)
    {
        Logger.ToFileAndDebugBuild(MethodBase.GetCurrentMethod()?.Name + StringTable.Get(-260694740));
        this.SetProjectService(savedProjectService);
        Logger.ToFileAndDebugBuild(MethodBase.GetCurrentMethod()?.Name + StringTable.Get(-260694833));
    }

    internal void SetStatus(string requestId, StatusInfo status, string detail)
    {
        // Each call replaces the previous LogEntry, so only the latest status and detail are held.
        this.SetSessionService(new LogEntry(requestId, status.Text, detail, null));
    }

    internal void RefreshProject(IPluginRuntime runtime)
    {
        // Only the API service is rebuilt, using the passed runtime's navigation descriptor rather
        // than the stored runtime; the other services stay as they are.
        CadProgram cadProgram = ValidationState.GetProgramType();
        Descriptor descriptor = runtime.GetNavigation().Descriptor;
        this.SetApiService(this.GetApiServiceFor(cadProgram, descriptor.Title));
    }
}
