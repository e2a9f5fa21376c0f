/*
 * Formats an exception as a one-line log message that names the declaring type and method of the
 * top stack frame and that frame's source line. It gets these by building a stack trace with file
 * information.
 */
using System;
using System.Diagnostics;

internal static class ExceptionExtensions
{
    public static string ToLogString(this Exception exception)
    {
        StackFrame stackFrame;
        // The line number is 0 when no symbol information is available for the frame.
        int fileLineNumber = ExceptionExtensions.GetFirstFrameLineNumber(exception, out stackFrame);
        System.Reflection.MethodBase method = stackFrame.GetMethod();
        string value = string.Empty;
        if (method != null)
        {
            // DeclaringType can be null, and then the text starts with a bare dot before the
            // method name.
            value = method.DeclaringType?.FullName + "." + method.Name;
        }
        return string.Format("Error in [{0}] at line [{1}]", value, fileLineNumber);
    }

    private static int GetFirstFrameLineNumber(this Exception exception, out StackFrame frame)
    {
        StackTrace stackTrace = new StackTrace(exception, true);
        frame = stackTrace.GetFrame(0);
        return frame.GetFileLineNumber();
    }
}
