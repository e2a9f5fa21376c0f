/*
 * Shows a confirm-or-abort prompt that throws when the user cancels, wraps a call so that any
 * exception is logged and replaced by a default, and attaches a process-wide handler that logs
 * unhandled exceptions.
 */
using System;
using System.Windows.Forms;

internal static partial class ErrorHandling
{
    public static void ThrowIfUserCancels(string action)
    {
        // The warning is logged first and the logged entry's message is shown; GetValueOrDefault
        // turns a missing result into None, so only an explicit Cancel throws.
        if (MessageBoxHelper.QueryValue(
                Logger.LogWarning("Export cancelled. Unable to " + action +
                                  ". The plugin will now exit. Do you wish to report this on GitHub?", null).Message,
                ResourceStrings.LookupString(-337366382),
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Exclamation).GetValueOrDefault() ==
            DialogResult.Cancel)
        {
            throw new UserCancelledException("Export cancelled. Unable to " + action +
                                             ResourceStrings.LookupString(-337366286));
        }
    }

    public static T TryOrDefault<T>(Func<T> action, T defaultValue)
    {
        try
        {
            return action.Invoke();
        }
        catch (Exception ex)
        {
            Logger.LogError(ex.Message, ex);
            // Every exception type is caught, so callers cannot tell a failure from an action that
            // really returned defaultValue.
            return defaultValue;
        }
    }

    public static void RegisterUnhandledHandler()
    {
        Logger.LogDebug("Unhandled exception handling initialized.", null);
        // Each call adds one more handler; it only logs and cannot stop a terminating exception
        // from ending the process.
        AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
        {
            string text = "Something went wrong.     Sorry for the inconvenience.";
            if (args.IsTerminating)
            {
                text += "     It is possible that Tekla needs to exit.";
            }

            Logger.LogDebug(text, args.ExceptionObject as Exception);
        };
    }
}
