/*
 * Implements ISessionHandle and IDisposable with empty bodies, so every call does nothing and no
 * state is kept.
 */
using System;

internal sealed class NoOpHandler : ISessionHandle, IDisposable
{
    public void Reset()
    {
    }

    public void Dispose()
    {
    }

    public void SetBusy(bool busy)
    {
    }

    public void EndSession(CommandFactory.Message message)
    {
    }

    public void SetTitle(string title)
    {
    }
}
