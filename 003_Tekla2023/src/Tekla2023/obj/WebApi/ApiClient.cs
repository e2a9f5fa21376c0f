/*
 * Builds a client over an HttpClient: the base type gets settings.nwv() and the client, and the
 * class keeps an mn made from the same settings.
 */
#pragma warning disable

internal sealed class ApiClient : bdy
{
    private readonly mn settingsAdapter;

    public ApiClient(System.Net.Http.HttpClient httpClient, bbk settings) : base(settings.nwv(), httpClient)
    {
        this.settingsAdapter = new mn(settings);
    }
}
