internal sealed class ConnectionSettings
{
    private string serverUrl;

    private string clientId;

    private string clientSecret;

    private string tenantId;

    public string GetServerUrl()
    {
        return serverUrl;
    }

    public void SetServerUrl(string value)
    {
        serverUrl = value;
    }

    public string GetClientId()
    {
        return clientId;
    }

    public void SetClientId(string value)
    {
        clientId = value;
    }

    public string GetClientSecret()
    {
        return clientSecret;
    }

    public void SetClientSecret(string value)
    {
        clientSecret = value;
    }

    public string GetTenantId()
    {
        return tenantId;
    }

    public void SetTenantId(string value)
    {
        tenantId = value;
    }
}
