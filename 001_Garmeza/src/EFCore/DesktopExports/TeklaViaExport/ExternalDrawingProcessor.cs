/*
 * Exports a drawing by running an external program found in the folder named by the XS_FIRM_0
 * advanced option, whose name ends with a resource version string. The program gets the temp
 * directory and the template's file name without extension as quoted -d and -p arguments, and
 * success means exit code 0.
 */
using System;
using System.Diagnostics;

public sealed class ExternalDrawingProcessor : IDrawingExporter
{
    private readonly string _tempFile;
    private readonly string _io_exe;

    public ExternalDrawingProcessor()
    {
        var exe_version = ResourceStrings.LookupString(-337302379);

        Tekla.Structures.TeklaStructuresSettings.GetAdvancedOption("XS_FIRM_0", ref _tempFile);
        _io_exe = System.IO.Path.Combine(_tempFile, "Calbedex_io_drawing_" + exe_version);
    }

    public bool ExportDrawing(Tekla.Structures.Drawing.DrawingHandler drawingHandler,
                                Tekla.Structures.Drawing.Drawing drawing,
                                string tempDirectory,
                                TemplateFile info)
    {
        if (!System.IO.File.Exists(_io_exe))
        {
            // This is thrown outside the try block, so a missing program reaches the caller
            // instead of being logged and returned as false.
            throw new System.IO.DirectoryNotFoundException("IO Requirements not met:\n"+ _io_exe);
        }

        string process_filename = System.IO.Path.GetFileNameWithoutExtension(info.TemplatePath);

        string arguments = "-d " + QuoteArgument(tempDirectory);
        arguments = arguments + " -p " + QuoteArgument(process_filename);

        try
        {
            using (System.Diagnostics.Process process = new())
            {
                process.StartInfo.FileName = _io_exe;
                process.StartInfo.Arguments = arguments;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();
                process.WaitForExit();
                return process.ExitCode == 0;
            }

        }
        catch (Exception exc)
        {
            // Failures while starting or waiting for the program are logged and reported as false.
            string error = ExceptionExtensions.ToLogString(exc);
            Logger.LogError(error, exc);
            return false;
        }
    }

    private static string QuoteArgument(string value)
    {
        string escaped = (value ?? string.Empty).Replace("\"", "\\\"");
        // A trailing backslash is doubled so it cannot escape the closing quote. For example,
        // C:\tmp\ becomes "C:\tmp\\" and a"b becomes "a\"b".
        if (escaped.EndsWith("\\"))
        {
            escaped += "\\";
        }
        return "\"" + escaped + "\"";
    }
}
