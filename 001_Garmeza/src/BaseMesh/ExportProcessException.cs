using System;

/// <summary>An export of a page failed: the external export process ended with an error code (RenderWriter runs it; the message tells the code, output and command), or MapPrintExporter found nothing to export.</summary>
internal sealed class ExportProcessException : Exception
{
    public ExportProcessException(string message) : base(message)
    {
    }
}
