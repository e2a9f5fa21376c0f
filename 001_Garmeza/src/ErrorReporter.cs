/*
 * Checks that WebView2 is present before proceeding and offers to install it if not; also logs
 * failed service calls under the source's type name.
 */
using System;
using System.Windows.Forms;

public static class ErrorReporter
{
    public static bool CanProceed()
    {
        if (WebView2Setup.IsWebView2Installed())
        {
            return true;
        }
        bool declined = MessageBoxHelper.QueryValue(
            Logger.LogWarning(ResourceStrings.LookupString(-337358200), null).Message,
            "Critical",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Asterisk).GetValueOrDefault() == DialogResult.No;
        // Only an explicit No stops here. A null dialog result becomes DialogResult.None and goes
        // on to installation, whose outcome is returned.
        if (declined)
        {
            return false;
        }
        Action<string, Exception> action = (message, exception) => Logger.LogError(message, exception);
        return WebView2Setup.InstallWebView2(action);
    }

    /// <summary>Logs a failed call of a service client (the export pages: ErrorReporter.Report(ex, client)) as an error.</summary>
    public static void Report(Exception exception, object source)
    {
        Logger.LogError(source?.GetType().Name + ": " + exception.Message, exception);
    }
}
