using System.Net.Http;
using Newtonsoft.Json;

/// <summary> The base of the generated JSON clients (JsonApiClient): the service's base address and the JSON settings
/// that they (de)serialize with. </summary>
internal abstract class ApiClientBase2
{
    private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings();

    private readonly string baseUrl;

    protected ApiClientBase2(string baseUrl, HttpClient httpClient)
    {
        this.baseUrl = baseUrl;
    }

    public string GetBaseUrl()
    {
        return baseUrl;
    }

    protected JsonSerializerSettings GetJsonSettings()
    {
        return JsonSettings;
    }
}
