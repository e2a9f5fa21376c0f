/*
 * Holds three error-handling helpers: a confirmation that aborts an operation by throwing, a
 * wrapper that turns an exception into a logged fallback value, and a process-wide hook that logs
 * unhandled exceptions.
 */
using System;

internal static partial class ErrorHandling
{
    public static void ConfirmOrAbort(string operation)
    {
        // GetValueOrDefault turns a null dialog result into the enum's default value. Only a
        // result equal to bab.Cancel throws, and the operation name is embedded in the exception
        // message.
        if (MessageBoxes.kkz(Logger.lxt(StringTable.GetString(-260691766) + operation + StringTable.GetString(-260691738), null).lys, StringTable.GetString(-260691844), DialogButtons.OKCancel, MessageIcon.Exclamation).GetValueOrDefault() == bab.Cancel)
        {
            throw new TeklaOperationException(StringTable.GetString(-260691766) + operation + StringTable.GetString(-260691940));
        }
    }

    public static T InvokeOrDefault<T>(Func<T> func, T fallback)
    {
        try
        {
            return func();
        }
        catch (Exception ex)
        {
            Logger.lxu(ex.Message, ex);
            return fallback;
        }
    }

    public static void RegisterUnhandledHandler()
    {
        Logger.lxr(StringTable.GetString(-260691934), null);
        // Each call adds one more subscription, so calling this twice logs every unhandled
        // exception twice.
        AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e)
        {
            Logger.lxr(StringTable.GetString(-260691703) + (e.IsTerminating ? StringTable.GetString(-260691757) : string.Empty), e.ExceptionObject as Exception);
        };
    }
}
