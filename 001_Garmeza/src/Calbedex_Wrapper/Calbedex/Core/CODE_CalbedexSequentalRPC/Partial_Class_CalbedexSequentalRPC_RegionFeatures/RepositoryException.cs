using System;

/// <summary> A project repository could not be read or updated (AppSession.UpdateRepository logs it and goes on). </summary>
public sealed class RepositoryException : Exception
{
    public RepositoryException(string message)
        : base(message)
    {
    }

    public RepositoryException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
