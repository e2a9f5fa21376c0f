/// <summary>
/// The plug-in web API of a client of the Calbedex web service: the client's options (service URL, credentials,
/// timeout, retries, headers) that its requests are made with.
/// </summary>
internal sealed class PluginWebApi
{
    private readonly ClientOptions options;

    public PluginWebApi(ClientOptions options)
    {
        this.options = options;
    }
}
