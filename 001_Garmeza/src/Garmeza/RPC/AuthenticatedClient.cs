internal sealed partial class JsonApiClient : ApiClientBase2
{
    private readonly PluginWebApi _pluginWebApi;

    private readonly System.Collections.Specialized.NameValueCollection _defaultRequestHeaders;

    private readonly string _getAuthorizedUrl;

    private readonly ApiClient2 _apiClient = new ApiClient2();

    public JsonApiClient(System.Net.Http.HttpClient httpClient, ClientOptions dependencyProvider)
        : base(dependencyProvider.GetServiceUrl(), httpClient)
    {
        _pluginWebApi = new PluginWebApi(dependencyProvider);
        _defaultRequestHeaders = NameValueCollectionFromHeaders(httpClient);
        _getAuthorizedUrl = GetBaseUrl() + ResourceStrings.LookupString(-337367102);
    }

    private static System.Collections.Specialized.NameValueCollection NameValueCollectionFromHeaders(
        System.Net.Http.HttpClient httpClient)
    {
        var valuePair = default(System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.IEnumerable<string>>);
        var nameValueCollection = new System.Collections.Specialized.NameValueCollection();
        if (httpClient?.DefaultRequestHeaders != null)
            using (var enumerator = (httpClient?.DefaultRequestHeaders).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    valuePair = current;
                    if (valuePair.Key == null)
                        continue;

                    if (valuePair.Value != null && System.Linq.Enumerable.Any(valuePair.Value))
                        nameValueCollection.Add(valuePair.Key, System.Linq.Enumerable.First(valuePair.Value));
                }
            }
        return nameValueCollection;
    }

    private T PluginWeb_DeserializeObject<T>(System.Func<ApiClient2.ApiResponse> httpRequest)
    {
        var result = default(T);
        try
        {
            result = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(
                httpRequest().ReadContent(), GetJsonSettings());
        }
        catch (System.Net.WebException ex)
        {
            var webResponse = (System.Net.HttpWebResponse)ex.Response;
            if (webResponse == null)
                throw;
            using (webResponse)
            {
                using (var streamReader = new System.IO.StreamReader(webResponse.GetResponseStream()))
                {
                    var responseBody = streamReader.ReadToEnd();
                    var responseHeaders = PluginWeb_GetResponseHeaders(webResponse.Headers);
                    var statusCode = (int)webResponse.StatusCode;
                    switch (statusCode)
                    {
                        case 400:
                        case 404:
                        case 429:
                            {
                                var problemDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<ProblemDetails>(
                                    responseBody, GetJsonSettings());
                                throw new TypedApiException<ProblemDetails>(
                                    ResourceStrings.LookupString(-337367456), statusCode, responseBody, responseHeaders, problemDetails, null);
                            }
                    }

                    throw new ApiException(
                        string.Format(ResourceStrings.LookupString(-337367364), statusCode), statusCode, responseBody, responseHeaders, null);
                }
            }
        }

        return result;
    }

    private static System.Collections.Generic.IReadOnlyDictionary<string,
            System.Collections.Generic.IEnumerable<string>> PluginWeb_GetResponseHeaders(
        System.Net.WebHeaderCollection headers)
    {
        return System.Linq.Enumerable.ToDictionary(headers.AllKeys, k => k,
            (System.Func<string, System.Collections.Generic.IEnumerable<string>>)delegate(string k)
            {
                var values = headers.GetValues(k);
                return values ?? System.Linq.Enumerable.Empty<string>();
            });
    }
}
