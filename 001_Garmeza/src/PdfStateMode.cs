/// <summary>
/// How PDF drawings are handed on (the remote setting PluginConfigKey.PurePdfState): as they are (the default),
/// rerouted through the converter, or parsed to PNG images. FileReference2 writes the file's path only in the first case.
/// </summary>
internal enum PdfStateMode
{
    Native = 0,
    Reroute = 1,
    ParseToPng = 2
}
