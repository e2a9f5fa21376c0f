using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

internal sealed class ClientOptions
{
    private string serviceUrl;
    private Dictionary<AuthType, string> credentials;
    private TimeSpan timeout;
    private int maxConcurrency;
    private int retryCount;
    private Dictionary<string, string> extraHeaders;
    private Action<string, Exception> errorCallback;

    public string GetServiceUrl() { return serviceUrl; }
    public void SetServiceUrl(string value) { serviceUrl = value; }

    public Dictionary<AuthType, string> GetCredentials() { return credentials; }
    public void SetCredentials(Dictionary<AuthType, string> value) { credentials = value; }

    public TimeSpan GetTimeout() { return timeout; }
    public void SetTimeout(TimeSpan value) { timeout = value; }

    public int GetMaxConcurrency() { return maxConcurrency; }
    public void SetMaxConcurrency(int value) { maxConcurrency = value; }

    public int GetRetryCount() { return retryCount; }
    public void SetRetryCount(int value) { retryCount = value; }

    public Dictionary<string, string> GetExtraHeaders() { return extraHeaders; }
    public void SetExtraHeaders(Dictionary<string, string> value) { extraHeaders = value; }

    public Action<string, Exception> GetErrorCallback() { return errorCallback; }
    public void SetErrorCallback(Action<string, Exception> value) { errorCallback = value; }

    public static ClientOptions Create(string uri, string idAuth, string token, Action<string, Exception> onError, Dictionary<string, string> headers, TimeSpan timeout, int retryAttempts, int retryMinWaitTime)
    {

        var authParams = new Dictionary<AuthType, string>();

        if (!string.IsNullOrEmpty(idAuth))
            authParams[AuthType.NordeBexAuth] = idAuth;

        if (!string.IsNullOrEmpty(token))
            authParams[AuthType.ServiceToken] = token;

        var options = new ClientOptions();
        options.SetServiceUrl(uri);
        options.SetCredentials(authParams);
        options.SetExtraHeaders(headers);
        options.SetErrorCallback(onError ?? ((message, ex) => { }));
        options.SetTimeout(timeout == default(TimeSpan) ? TimeSpan.FromSeconds(30) : timeout);
        options.SetRetryCount(retryMinWaitTime);
        options.SetMaxConcurrency(retryAttempts);
        return options;
    }

    public void Validate()
    {
        if (string.IsNullOrEmpty(GetServiceUrl()))
            RaiseError("The uri is empty");

        if (GetCredentials() == null)
            RaiseError("The auth array is null");

        foreach (var auth in GetCredentials())
            if (string.IsNullOrEmpty(auth.Value))
                RaiseError(string.Format("The {0} '{1}' is empty", "authentication number", auth.Key));

        if (GetRetryCount() < 0)
            RaiseError("The retry min wait time must be zero or greater.");

        if (GetMaxConcurrency() <= 0)
            RaiseError("The retry attempts count must be 1 or greater.");

    }

    private void RaiseError(string message)
    {
        string exceptionMessage = "Critical error in the Calbedex plugin CommonCore RPC Project Setting for the RPC client:\n" + message + "\n";

        var error = new RemoteXmlClient.ClientException(exceptionMessage);

        var onError = GetErrorCallback();
        onError?.Invoke(exceptionMessage, error);

        throw error;
    }

    public static Dictionary<string, string> AddEnvironmentInfo(Dictionary<string, string> headers)
    {
        if (headers == null) headers = new Dictionary<string, string>();
        headers["X-MachineName"] = Environment.MachineName;
        headers["X-UserName"] = Environment.UserName;
        return headers;
    }
}
