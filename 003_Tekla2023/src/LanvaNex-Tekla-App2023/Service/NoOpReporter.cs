/*
 * Edit session whose every member, including Dispose, does nothing, for callers that need a
 * session without effects.
 */
using System;

internal sealed class NoOpReporter : IDocumentEditSession, IDisposable
{
    public void Commit()
    {
    }

    public void Dispose()
    {
    }

    public void SetReadOnly(bool readOnly)
    {
    }

    public void Apply(MessageFactory.LocalizedMessage message)
    {
    }

    public void SetName(string name)
    {
    }
}
