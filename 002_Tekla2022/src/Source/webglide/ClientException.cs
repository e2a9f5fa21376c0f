using System;

/// <summary>
/// An error in setting up an HTTP client or its request (headers, authorization, configuration),
/// raised before anything is sent to the Calbedex service.
/// </summary>
internal sealed class ClientException : Exception
{
    public ClientException(string message)
        : base(message)
    {
    }

    public ClientException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
