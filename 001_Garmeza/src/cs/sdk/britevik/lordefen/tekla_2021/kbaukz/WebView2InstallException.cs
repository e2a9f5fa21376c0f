using System;

/// <summary>Installing the WebView2 runtime failed; the inner exception tells why.</summary>
internal sealed class WebView2InstallException : Exception
{
    public WebView2InstallException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
