/*
 * Holds the settings for a remote service client: base URL, credentials keyed by authentication
 * kind, timeout, chunk size, retry count, extra headers and an error callback. Create builds an
 * instance and fills in defaults, but does not check anything. Validate is the separate check
 * step: it tests the fields in order and stops at the first failure. ThrowConfigurationError is
 * how each failure is reported: it wraps the message, passes it to the logger and throws
 * ClientException. AddMachineHeaders stamps the local machine and user names into a header
 * dictionary.
 */
using System;
using System.Collections.Generic;

internal sealed class ServiceConfig
{
    private string baseUrl;
    private Dictionary<AuthenticationKind, string> credentials;
    private TimeSpan timeout;
    private int chunkSize;
    private int retryCount;
    private Dictionary<string, string> headers;
    private Action<string, Exception> logger;

    public string GetBaseUrl() => baseUrl;
    public void SetBaseUrl(string value) => baseUrl = value;
    public Dictionary<AuthenticationKind, string> GetCredentials() => credentials;
    public void SetCredentials(Dictionary<AuthenticationKind, string> value) => credentials = value;
    public TimeSpan GetTimeout() => timeout;
    public void SetTimeout(TimeSpan value) => timeout = value;
    public int GetChunkSize() => chunkSize;
    public void SetChunkSize(int value) => chunkSize = value;
    public int GetRetryCount() => retryCount;
    public void SetRetryCount(int value) => retryCount = value;
    public Dictionary<string, string> GetHeaders() => headers;
    public void SetHeaders(Dictionary<string, string> value) => headers = value;
    public Action<string, Exception> GetLogger() => logger;
    public void SetLogger(Action<string, Exception> value) => logger = value;

    public static ServiceConfig Create(
        string serviceBaseUrl,
        string nordeBexAuth,
        string serviceToken,
        Action<string, Exception> onError,
        Dictionary<string, string> headers,
        TimeSpan timeOut,
        int chunkSize,
        int retryCount)
    {
        // Null or empty tokens are left out, so Create never stores an empty credential; only
        // SetCredentials can add one, which Validate then rejects.
        var credentials = new Dictionary<AuthenticationKind, string>();
        if (!string.IsNullOrEmpty(nordeBexAuth))
            credentials[AuthenticationKind.NordeBexAuth] = nordeBexAuth;
        if (!string.IsNullOrEmpty(serviceToken))
            credentials[AuthenticationKind.ServiceToken] = serviceToken;

        // A zero timeout becomes 30 seconds, so 0 gives 30s while 10s stays 10s; chunkSize and
        // retryCount are copied unchecked, so a chunkSize of 0 passes here and fails only in
        // Validate.
        var instance = new ServiceConfig()
        {
            baseUrl = serviceBaseUrl,
            credentials = credentials,
            headers = headers,
            logger = onError ?? delegate { },
            timeout = timeOut == default(TimeSpan) ? TimeSpan.FromSeconds(30) : timeOut,
            retryCount = retryCount,
            chunkSize = chunkSize
        };
        return instance;
    }

    public void Validate()
    {
        if (string.IsNullOrEmpty(GetBaseUrl()))
            ThrowConfigurationError(StringPool.GetString(744415959));

        // This null check must come before the loop, because foreach over a null dictionary would
        // throw NullReferenceException instead of ClientException.
        if (GetCredentials() == null)
            ThrowConfigurationError(StringPool.GetString(744415944));

        foreach (var credential in GetCredentials())
        {
            if (string.IsNullOrEmpty(credential.Value))
                ThrowConfigurationError(string.Format(StringPool.GetString(744415990), StringPool.GetString(744415944), credential.Key));
        }

        // Zero retries is allowed, but the chunk size must be at least 1.
        if (GetRetryCount() < 0)
            ThrowConfigurationError(StringPool.GetString(744415976));

        if (GetChunkSize() <= 0)
            ThrowConfigurationError(StringPool.GetString(744416025));
    }

    private void ThrowConfigurationError(string message)
    {
        var errorMessage = StringPool.GetString(744416006) + message + StringPool.GetString(744416042);
        var exception = new ClientException(errorMessage);
        // The null-conditional call is needed because SetLogger can store null after Create has
        // put in its no-op default.
        GetLogger()?.Invoke(errorMessage, exception);
        throw exception;
    }

    /// <summary>
    /// Changes and returns the dictionary it is given, overwriting any existing values under these
    /// two keys.
    /// </summary>
    public static Dictionary<string, string> AddMachineHeaders(Dictionary<string, string> headers)
    {
        if (headers == null)
            headers = new Dictionary<string, string>();

        headers[StringPool.GetString(744416076)] = Environment.MachineName;
        headers[StringPool.GetString(744416124)] = Environment.UserName;

        return headers;
    }
}
