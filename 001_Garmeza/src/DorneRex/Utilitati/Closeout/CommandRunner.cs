/*
 * Generates command packages for three service command types and one client service type into a
 * given output path, printing progress to the console after each step. Each run stops at its first
 * exception, prints the message, the inner message, a line number and the stack trace, and then
 * rethrows.
 */
using System;
using System.Diagnostics;
using Calbedex.Plugins.Core.Comments;
using TalbeZa.Core.SharedCommands;

internal static class CommandRunner
{
    /// <summary>
    /// The three generations run in order. If the second throws, the first has already run and the
    /// third is never attempted.
    /// </summary>
    public static void RunServiceCommands(string outputPath)
    {
        Console.WriteLine(ResourceStrings.LookupString(-337363538));
        try
        {
            string text = ResourceStrings.LookupString(-337363581);
            Console.WriteLine(text);
            string text2 = ResourceStrings.LookupString(-337363500);
            string text3 = outputPath;
            PackageBuilder.GenerateCommands<CommentServiceCommands>(text2, text3);
            Console.WriteLine(ResourceStrings.LookupString(-337363519) + outputPath);
            PackageBuilder.GenerateCommands<ClashServiceCommands>(ResourceStrings.LookupString(-337363955), outputPath);
            Console.WriteLine(ResourceStrings.LookupString(-337363856) + outputPath);
            PackageBuilder.GenerateCommands<WebViewSharedCommands>(ResourceStrings.LookupString(-337363902), outputPath);
            Console.WriteLine(ResourceStrings.LookupString(-337363803) + outputPath);
        }
        catch (Exception ex)
        {
            // The trace is built from the exception, not the current thread, so its frames
            // describe where the exception passed. With a single-frame trace, GetFrame(1) is null
            // and the printed line number is empty, because a null int? prints as "".
            StackTrace stackTrace = new StackTrace(ex);
            Console.WriteLine(ResourceStrings.LookupString(-337363728) + ex.Message + Environment.NewLine);
            // The inner message is printed only when there is one; otherwise an empty line is
            // written.
            string text4 = ((ex.InnerException != null) ? (ResourceStrings.LookupString(-337363744) + ex.InnerException.Message + Environment.NewLine) : string.Empty);
            if (text4 == null)
            {
                text4 = string.Empty;
            }
            Console.WriteLine(text4);
            string text5 = ResourceStrings.LookupString(-337363754);
            StackFrame frame = stackTrace.GetFrame(1);
            int? num;
            if (frame == null)
            {
                num = null;
            }
            else
            {
                num = new int?(frame.GetFileLineNumber());
            }
            Console.WriteLine(text5 + num.ToString());
            Console.WriteLine(ResourceStrings.LookupString(-337363770) + ex.StackTrace);
            // A bare throw rethrows the same exception with its stack intact, so the caller still
            // sees the failure after it has been printed.
            throw;
        }
    }

    /// <summary>
    /// Follows the same pattern for the client service generation. It writes a blank line first to
    /// separate its output, and its catch block prints the same diagnostics as RunServiceCommands.
    /// </summary>
    public static void RunClientCommands(string outputPath)
    {
        try
        {
            Console.WriteLine();
            string text = ResourceStrings.LookupString(-337363151);
            Console.WriteLine(text);
            string text2 = ResourceStrings.LookupString(-337363190);
            string text3 = outputPath;
            PackageBuilder.GenerateClientServices<CommentClientService>(text2, text3);
            Console.WriteLine(ResourceStrings.LookupString(-337363099) + outputPath);
        }
        catch (Exception ex)
        {
            StackTrace stackTrace = new StackTrace(ex);
            Console.WriteLine(ResourceStrings.LookupString(-337363728) + ex.Message + Environment.NewLine);
            string text4 = ((ex.InnerException != null) ? (ResourceStrings.LookupString(-337363744) + ex.InnerException.Message + Environment.NewLine) : string.Empty);
            if (text4 == null)
            {
                text4 = string.Empty;
            }
            Console.WriteLine(text4);
            string text5 = ResourceStrings.LookupString(-337363754);
            StackFrame frame = stackTrace.GetFrame(1);
            int? num;
            if (frame == null)
            {
                num = null;
            }
            else
            {
                num = new int?(frame.GetFileLineNumber());
            }
            Console.WriteLine(text5 + num.ToString());
            Console.WriteLine(ResourceStrings.LookupString(-337363770) + ex.StackTrace);
            throw;
        }
    }
}
