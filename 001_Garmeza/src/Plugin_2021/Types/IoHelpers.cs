/*
 * Filesystem and diagnostic helpers. They make sure a directory exists, build a path under the
 * user's roaming application-data folder, and flatten an exception and its inner exceptions into
 * one formatted string.
 */
using System;
using System.IO;

internal sealed class IoHelpers
{
    public static DirectoryInfo EnsureDirectory (string path)
    {
        DirectoryInfo directory = new DirectoryInfo(path);
        if ( !directory.Exists )
        {
            // CreateDirectory also creates any missing parent directories.
            directory = Directory.CreateDirectory(path);
        }
        return directory;
    }

    public static string GetAppDataFolder ()
    {
        // SpecialFolderOption.Create makes the application-data folder itself if it is missing.
        // The subfolder appended to it is not created here.
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData , Environment.SpecialFolderOption.Create ) , ResourceStrings.LookupString(-337364232));
    }

    private static int GetLineNumber (Exception exception)
    {
        // Frame 0 is where the exception was thrown. Without debug symbols the file line number
        // comes back as 0.
        System.Diagnostics.StackFrame frame = new System.Diagnostics.StackTrace(exception, true).GetFrame(0);
        if ( frame != null )
        {
            return frame.GetFileLineNumber();
        }
        return 0;
    }

    public static string FormatExceptionChain (Exception exception)
    {
        string messages = exception.Message;
        string stackTraces = exception.StackTrace;
        // The line number is taken from the outermost exception, before the loop replaces the
        // variable.
        int lineNumber = GetLineNumber(exception);
        while ( exception.InnerException != null )
        {
            exception = exception.InnerException;
            messages = messages + ResourceStrings.LookupString(-337373885) + exception.Message;
            stackTraces = stackTraces + ResourceStrings.LookupString(-337373769) + exception.StackTrace;
        }
        // Because the loop has overwritten the exception variable, the type reported here is that
        // of the innermost exception.
        return string.Format(ResourceStrings.LookupString(-337373796) , messages , exception.GetType() , stackTraces , lineNumber);
    }
}
