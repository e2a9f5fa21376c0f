/*
 * Gives the base API client the base URL from the settings and the HttpClient, and keeps a
 * RequestSigner built from the same settings.
 */
using System.Net.Http;

internal sealed class ApiClient3 : ApiClientBase
{
    private readonly RequestSigner _signer;

    public ApiClient3(HttpClient httpClient, ApiSettings settings)
        : base(settings.GetBaseUrl(), httpClient)
    {
        _signer = new RequestSigner(settings);
    }
}
