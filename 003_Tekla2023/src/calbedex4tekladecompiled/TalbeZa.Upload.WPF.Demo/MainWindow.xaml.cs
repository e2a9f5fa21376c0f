using System;

internal sealed class ProgressReporter : IWebViewBehaviour
{
    public Action<double> ProgressCallback;

    public string GetAuthToken()
    {
        return Flags2.dms();
    }

    public LongId? GetProjectId()
    {
        return Flags2.dmy();
    }

    public void UpdateDialogHeight(double height)
    {
        Action<double> callback = ProgressCallback;
        if (callback != null)
        {
            callback(height);
        }
    }
}
