using System;
using System.Net;

/// <summary>
/// A request of ApiClientBase that failed: the service answered with an error status, or it did not answer in time.
/// </summary>
public sealed class ApiException2 : Exception
{
    public ApiException2(string message, HttpStatusCode statusCode)
        : this(message, statusCode, null)
    {
    }

    public ApiException2(string message, HttpStatusCode statusCode, Exception innerException)
        : base(message, innerException)
    {
        StatusCode = statusCode;
    }

    public HttpStatusCode StatusCode { get; }
}
