using System;

/// <summary> The map print export (MapPrintExporter) cannot go on: no layers, an unknown output format, a failed render. </summary>
internal sealed class ExportException : Exception
{
    public ExportException(string message)
        : base(message)
    {
    }
}
