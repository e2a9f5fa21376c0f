using System;

/// <summary>The external export process ended with an error code (RenderWriter runs it); the message tells the code, output and command.</summary>
internal sealed class ExportProcessException : Exception
{
    public ExportProcessException(string message) : base(message)
    {
    }
}
