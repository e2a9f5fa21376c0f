using System;

/// <summary>
/// What the web page's shared commands (TalbeZa.Core.SharedCommands.WebViewSharedCommands) read from and tell
/// the plug-in: the session's id token (GetAuth), the open project (GetProjectID), refreshing the session
/// (CloseProgram), the height that the page needs (WebViewWindowDialogHeightUpdated) and whether the user is
/// logged in (IsLoggedIn). The session is the one that PluginProvider serves.
/// </summary>
internal sealed class ValueNotifier : IViewState {
    /// <summary>Raised when the page reports the height (pixels) that its content needs.</summary>
    public Action<double> ZoomChanged;

    public string GetViewName() {
        return PluginProvider.GetHost()?.GetHostVersion() ?? string.Empty;
    }

    public LongId? GetSelectedItem() {
        long projectId = PluginProvider.GetProjectId();
        if (projectId == 0L) {
            return null;
        }
        return projectId;
    }

    public void Refresh() {
        PluginProvider.InvokeTarget();
    }

    public void SetZoom(double zoom) {
        ZoomChanged?.Invoke(zoom);
    }

    public bool IsDirty() {
        return PluginProvider.GetIsLoggedIn();
    }
}
