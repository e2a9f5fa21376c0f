using System;

/// <summary>
/// The plug-in's log as the older 002 upload world calls it (the upload page's command class, the IFC export app):
/// <c>Dialogs.GetInstance().Log(message, exception, reportToServerAsError, ...)</c>. It writes to the program's
/// <see cref="Logger"/>: as an error when the entry is to be reported, else as information.
/// </summary>
internal sealed class Dialogs
{
    private static readonly Dialogs instance = new Dialogs();

    public static Dialogs GetInstance()
    {
        return instance;
    }

    // The last flag of the older log call has no counterpart in the built Logger, which writes each entry to the
    // log file and the live log by its level.
    public void Log(string message, Exception exception, bool reportToServerAsError, bool flag)
    {
        if (reportToServerAsError)
        {
            Logger.LogError(message, exception);
        }
        else
        {
            Logger.LogInfo(message, exception);
        }
    }
}
