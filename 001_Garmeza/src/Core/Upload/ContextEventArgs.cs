using System;
using Calbedex.Plugins.Core.RPC;

/// <summary>
/// Raised when the session's status changes (IUploadSessionView.AddStatusHandler): the environment,
/// instance URL and id token that the session now uses.
/// </summary>
public class ContextEventArgs : EventArgs {
    private Calbedex.Plugins.Core.RPC.Environment environment;

    private string instanceUrl;

    private string idToken;

    public void SetEnvironment(Calbedex.Plugins.Core.RPC.Environment value) {
        environment = value;
    }

    public void SetInstanceUrl(string value) {
        instanceUrl = value;
    }

    public void SetIdToken(string value) {
        idToken = value;
    }

    public string GetIdToken() {
        return idToken;
    }
}
