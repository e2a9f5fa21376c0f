using System;

internal sealed class ProgressReporter : IWebViewBehaviour
{
    public Action<double> ProgressCallback;

    public string GetAuthToken()
    {
        // Returns the host's version string, or an empty string when no host is available.
        return PluginProvider.GetHost()?.GetHostVersion() ?? string.Empty;
    }

    public LongId? GetProjectId()
    {
        long projectId = PluginProvider.GetProjectId();
        // A project id of 0 is reported as null, meaning no project.
        return projectId == 0L ? null : projectId;
    }

    public void CloseProgram()
    {
        PluginProvider.InvokeTarget();
    }

    public bool IsLoggedIn()
    {
        return PluginProvider.GetIsLoggedIn();
    }

    public void UpdateDialogHeight(double height)
    {
        // Reading the field once means the null check and the call see the same delegate; with no
        // callback set, the height is ignored.
        Action<double> callback = ProgressCallback;
        if (callback != null)
        {
            callback(height);
        }
    }
}
