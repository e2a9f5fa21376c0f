using System;

internal sealed class ErrorCodeException : Exception
{
    public ErrorCodeException(string message, MessageCatalog.FormattedMessage source) : base(message)
    {
        this.errorCode = source;
    }

    public ErrorCodeException(string message, MessageCatalog.FormattedMessage source, Exception inner) : base(message, inner)
    {
        this.errorCode = source;
    }

    public MessageCatalog.FormattedMessage GetErrorCode()
    {
        return this.errorCode;
    }

    private readonly MessageCatalog.FormattedMessage errorCode;
}
