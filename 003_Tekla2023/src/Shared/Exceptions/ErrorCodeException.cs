/*
 * Carries an optional numeric code along with the exception message; a null code is stored as -1,
 * so GetErrorCode returns -1 when no code was given.
 */
using System;

internal sealed class ErrorCodeException : Exception
{
    private readonly int _errorCode;

    public ErrorCodeException(string message, int? statusCode = null)
        : base(message)
    {
        _errorCode = statusCode ?? -1;
    }

    public ErrorCodeException(string message, Exception inner, int? statusCode = null)
        : base(message, inner)
    {
        _errorCode = statusCode ?? -1;
    }

    public int GetErrorCode()
    {
        return _errorCode;
    }
}
