using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

internal abstract class ApiClientBase
{
    protected ApiClientBase(string baseUrl, string projectKey, string apiKey, ModelSourceApplication cacheType,
        Dictionary<Type, TimeSpan> customTimeouts)
    {
        this.baseUrl = baseUrl;
        this.projectKey = projectKey; this.apiKey = new VersionNumber(apiKey);
        this.source = cacheType;
        if (customTimeouts == null)
        {
            this.timeouts = new Dictionary<Type, TimeSpan>();
            return;
        }
        this.timeouts = customTimeouts;
    }

    public abstract string GetEndpointPath();

    protected TResponse PostRequest<TResponse>(RequestBase<TResponse> request, string relativeUrl)
        where TResponse : ListingBase
    {
        var serializeObject = JsonConvert.SerializeObject(request);
        var uri = new Uri(this.baseUrl + GetEndpointPath());

        using (var httpRequestMessage = new HttpRequestMessage())
        {
            httpRequestMessage.Method = HttpMethod.Post;
            httpRequestMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(ResourceStrings.LookupString(-337367297)));
            httpRequestMessage.Content = new StringContent(serializeObject, Encoding.UTF8);
            httpRequestMessage.Content.Headers.ContentType =
                new MediaTypeHeaderValue(ResourceStrings.LookupString(-337367297));
            httpRequestMessage.Headers.Add(ResourceStrings.LookupString(-337266177), apiKey.GetSource());
            httpRequestMessage.Headers.Add(ResourceStrings.LookupString(-337369096), projectKey);
            httpRequestMessage.Headers.Add(ResourceStrings.LookupString(-337369101), source.ToString());
            httpRequestMessage.RequestUri = new Uri(uri, relativeUrl);
            try
            {
                using (var cancellationTokenSource = CreateCancellation(request))
                {
                    using (var httpResponseMessage = SendRequest(httpRequestMessage, cancellationTokenSource))
                    {
                        var result = httpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(false)
                            .GetAwaiter().GetResult();
                        if (httpResponseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            return JsonConvert.DeserializeObject<TResponse>(result);
                        }

                        string text = string.Empty;
                        string errorMessage;
                        try
                        {
                            var errorResponse = JsonConvert.DeserializeObject<OperationResult2>(result);
                            errorMessage = errorResponse.ErrorMessage;
                            text = errorResponse.CorrelationId;
                        }
                        catch
                        {
                            errorMessage = httpResponseMessage.ReasonPhrase;
                        }

                        throw new ApiException2(
                            string.Format(ResourceStrings.LookupString(-337266199), httpResponseMessage.StatusCode, errorMessage, text),
                            httpResponseMessage.StatusCode);
                    }
                }
            }
            catch (OperationCanceledException ex)
            {
                throw new ApiException2(ResourceStrings.LookupString(-337266660),
                    System.Net.HttpStatusCode.RequestTimeout, ex);
            }
        }
    }

    private static HttpResponseMessage SendRequest(HttpRequestMessage requestMessage, CancellationTokenSource cancellationTokenSource)
    {
        return httpClient.SendAsync(requestMessage,
            (cancellationTokenSource != null) ? cancellationTokenSource.Token : CancellationToken.None)
            .ConfigureAwait(false).GetAwaiter().GetResult();
    }

    private CancellationTokenSource CreateCancellation<TResponse>(RequestBase<TResponse> request) where TResponse :
        ListingBase
    {
        var cancellationTokenSource = new CancellationTokenSource();
        TimeSpan timeSpan;
        if (!this.timeouts.TryGetValue(request.GetType(), out timeSpan) ||
            timeSpan == TimeSpan.Zero)
        {
            cancellationTokenSource.CancelAfter(TimeSpan.FromMinutes(2.0));
            return cancellationTokenSource;
        }

        cancellationTokenSource.CancelAfter(timeSpan);
        return cancellationTokenSource;
    }

    private readonly string baseUrl;

    private readonly string projectKey;

    private readonly ModelSourceApplication source;

    private readonly VersionNumber apiKey;

    private readonly Dictionary<Type, TimeSpan> timeouts;

    private static readonly HttpClient httpClient = CreateHttpClient();

    private static HttpClient CreateHttpClient()
    {
        return new HttpClient
        {
            Timeout = TimeSpan.FromMinutes(6.0)
        };
    }
}
