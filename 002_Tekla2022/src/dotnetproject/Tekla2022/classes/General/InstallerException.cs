using System;

/// <summary>
/// Thrown when the WebView2 runtime installer could not be downloaded or run (see WebView2Installer);
/// the inner exception tells why.
/// </summary>
internal sealed class InstallerException : Exception
{
    public InstallerException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
