/*
 * Exception for import failures that carries a CommandFactory.Message context. Both constructors
 * set the context, the second also keeps an inner exception, and GetContext reads the context
 * back.
 */
using System;

/// <summary>
/// Exception raised during an import
/// </summary>
internal sealed class ImportException : Exception
{
    readonly CommandFactory.Message Context;
    public ImportException(string message, CommandFactory.Message context) : base(message)
    {
        Context = context;
    }

    public ImportException(string message, CommandFactory.Message context, Exception innerException) : base(message, innerException)
    {
        Context = context;
    }

    public CommandFactory.Message GetContext()
    {
        return Context;
    }
}
