using System;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Validation.VersionValidation;

static class PluginProvider
{
    static Func<IUploadSessionView> viewFactory = () => null;

    public static bool HasProvider()
    {
        return viewFactory() != null;
    }

    internal static void SetProvider(Func<IUploadSessionView> factory)
    {
        viewFactory = factory ?? (() => null);
    }

    static IUploadSessionView GetView(string caller)
    {
        return viewFactory();
    }

    static T Query<T>(Func<IUploadSessionView, T> func, T fallback, string caller)
    {
        IUploadSessionView view = GetView(caller);
        if (view == null)
        {
            return fallback;
        }
        return func(view);
    }

    public static void InvokeTarget()
    {
        GetView(null)?.RefreshSession();
    }

    // The queries of the open session (the web page's SessionCommands and the upload read them); without a session they answer the fallback.

    public static Calbedex.Plugins.Core.RPC.Environment GetEnvironment()
    {
        return Query(view => view.GetEnvironment(), Calbedex.Plugins.Core.RPC.Environment.None, nameof(GetEnvironment));
    }

    public static string GetWebHost()
    {
        return Query(view => view.GetSessionOptions().GetWebHost(), string.Empty, nameof(GetWebHost));
    }

    public static string GetUserEmail()
    {
        return Query(view => view.GetUserEmail(), string.Empty, nameof(GetUserEmail));
    }

    public static string GetUserFullName()
    {
        return Query(view => view.GetUserFullName(), string.Empty, nameof(GetUserFullName));
    }

    public static bool GetIsLoggedIn()
    {
        return Query(view => view.IsAuthenticated(), false, nameof(GetIsLoggedIn));
    }

    public static bool IsConnected()
    {
        return Query(view => view.HasSession(), false, nameof(IsConnected));
    }

    public static bool GetIsModulePermittedForProject(PluginFeature feature, bool showMessage)
    {
        return Query(view => view.TryRequireAccess(feature, showMessage), false, nameof(GetIsModulePermittedForProject));
    }

    public static bool HasFeature(PluginFeature feature, bool showMessage)
    {
        return GetIsModulePermittedForProject(feature, showMessage);
    }

    public static bool IsFeatureEnabled(PluginFeature feature, bool showMessage)
    {
        return GetIsModulePermittedForProject(feature, showMessage);
    }

    public static string GetProjectName()
    {
        return Query(view => view.GetSessionStatus()?.GetModel()?.Name ?? string.Empty, string.Empty, nameof(GetProjectName));
    }

    public static bool GetIsProjectBlocked()
    {
        return Query(view => view.GetSessionStatus()?.GetModel()?.GetIsLocked() ?? false, false, nameof(GetIsProjectBlocked));
    }

    public static bool IsBlocked()
    {
        return GetIsProjectBlocked();
    }

    /// <summary> The id of the session's project (0 without one). </summary>
    public static long GetProjectId()
    {
        return Query(view => view.GetSessionStatus()?.GetModel()?.Revision ?? 0L, 0L, nameof(GetProjectId));
    }

    public static bool IsSessionCurrent()
    {
        return IsConnected();
    }

    /// <summary> Whether a session is open that the plugin's commands can work on. </summary>
    public static bool IsAvailable()
    {
        return HasProvider() && IsConnected();
    }

    /// <summary> The session's project context (its web API, repository, store and host). </summary>
    public static IProjectContext GetSession()
    {
        return Query(view => view.GetSessionModel(), null, nameof(GetSession));
    }

    public static IProjectContext GetInstance()
    {
        return GetSession();
    }

    public static IProjectContext GetProjectContext()
    {
        return GetSession();
    }

    /// <summary> The id of the session's selected project, null without a session. </summary>
    public static long? GetSelectedProjectId()
    {
        return Query(view => view.GetSessionStatus()?.GetModel()?.Revision, null, nameof(GetSelectedProjectId));
    }

    /// <summary> Whether the user may edit (upload) in the session's project. </summary>
    public static bool IsUserEditor()
    {
        return GetIsModulePermittedForProject(PluginFeature.Upload, false);
    }

    /// <summary> Whether web content can be rendered here: the WebView2 runtime is installed. </summary>
    public static bool CanUseHtmlRenderer()
    {
        try
        {
            return !string.IsNullOrEmpty(Microsoft.Web.WebView2.Core.CoreWebView2Environment.GetAvailableBrowserVersionString());
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary> Whether the session's project keeps its files in Box folders that the upload can select. </summary>
    public static bool IsFolderSelectionEnabled()
    {
        return Query(view => view.GetSessionStatus()?.GetModel()?.GetKeepHistory() ?? false, false, nameof(IsFolderSelectionEnabled));
    }

    /// <summary> Whether the session's project has the build module, whose upload maps the model's levels. </summary>
    public static bool IsLevelMappingEnabled()
    {
        return Query(view => view.GetSessionStatus()?.GetModel()?.Items?.Contains(Flag.Build) ?? false, false, nameof(IsLevelMappingEnabled));
    }

    /// <summary> Whether the session's project has the facility management module. </summary>
    public static bool IsFacilityManagementEnabled()
    {
        return Query(view => view.GetSessionStatus()?.GetModel()?.Items?.Contains(Flag.CalbedexFM) ?? false, false, nameof(IsFacilityManagementEnabled));
    }

    /// <summary> Whether the model files are uploaded with their rooms (FileUploadMapper: RoomsExport, the rooms preview selection): the rooms are the data of the facility management module. </summary>
    public static bool IsPropertyExportEnabled()
    {
        return IsFacilityManagementEnabled();
    }

    /// <summary> The host of the session's project (tokens and identifiers). </summary>
    public static IPluginHost GetHost()
    {
        return GetSession()?.Credentials();
    }
}
