using System;

internal sealed class NoOpObserver : IExportSession, IDisposable
{
    public void OnStart()
    {
    }

    public void Dispose()
    {
    }

    public void OnFinished(bool success)
    {
    }

    public void OnEntry(MessageCatalog.FormattedMessage message)
    {
    }

    public void OnMessage(string message)
    {
    }
}
