using System;

/// <summary>
/// Thrown by the handler of a downloaded stream (see FileDownloader) to ask for the download
/// to be made again.
/// </summary>
internal sealed class RetryException : Exception
{
    public RetryException()
        : base("The download is to be retried.")
    {
    }

    public RetryException(string message)
        : base(message)
    {
    }
}
