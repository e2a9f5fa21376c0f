/*
 * Implements IAuthenticationService as a do-nothing service. The handler add and remove methods
 * ignore their arguments. Login and Logout only write a fatal log entry. Login and GetCredentials
 * return null, so callers must accept a null context and null credentials.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;

internal sealed class NullHubConnection : IAuthenticationService
{
    [SpecialName]
    public void AddLoginStateHandler(EventHandler<ClientContext> handler)
    {
    }
    [SpecialName]
    public void RemoveLoginStateHandler(EventHandler<ClientContext> handler)
    {
    }
    [SpecialName]
    public void AddBoolStateHandler(EventHandler<bool> handler)
    {
    }
    [SpecialName]
    public void RemoveBoolStateHandler(EventHandler<bool> handler)
    {
    }
    /// <summary>
    /// None of the parameters are read; the result is always null after logging.
    /// </summary>
    public ClientContext Login(string address, Func<string, string> mapAddress, IntPtr ownerHandle, string account, Func<string, string> mapAccount)
    {
        Logger.LogFatal(StringPool.GetString(744408858), null);
        return null;
    }
    public void Logout()
    {
        Logger.LogFatal(StringPool.GetString(744408906), null);
    }
    public NetworkCredential GetCredentials()
    {
        return null;
    }
}
