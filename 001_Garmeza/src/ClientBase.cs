using System.Net.Http;

/// <summary>
/// Base of the clients of the Calbedex web service (RemoteClient, PluginWebFileClient): the service's base URL
/// and the HttpClient that the requests go through.
/// </summary>
internal abstract class ClientBase
{
    private readonly string baseUrl;

    private readonly HttpClient httpClient;

    protected ClientBase(string baseUrl, HttpClient httpClient)
    {
        this.baseUrl = baseUrl;
        this.httpClient = httpClient;
    }
}
