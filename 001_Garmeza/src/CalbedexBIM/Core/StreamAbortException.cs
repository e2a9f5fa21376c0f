using System;

/// <summary>
/// Thrown by the result callback of ResourceDownloader.DownloadAll when the downloaded stream broke off;
/// the download is then tried again.
/// </summary>
internal sealed class StreamAbortException : Exception
{
    public StreamAbortException()
    {
    }

    public StreamAbortException(string message) : base(message)
    {
    }
}
