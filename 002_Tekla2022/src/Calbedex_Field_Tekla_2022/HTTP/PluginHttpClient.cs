/*
 * Wraps an HTTP client in a REST client that deserializes JSON responses into a requested type and
 * turns HTTP error responses into exceptions. The constructor takes the base URL from the
 * configuration, copies the default headers of the given HttpClient, and builds a relative path
 * from the base path. HandleRequest runs a supplied request, deserializes its content with the
 * shared serializer settings, and on a WebException that carries a response reads the body and
 * headers before throwing.
 */
using System;
using System.Linq;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net.Http;
using Newtonsoft.Json;

internal sealed class RestApiClient : BaseClient
{
    private readonly RetryHandler _retryHandler;
    private readonly NameValueCollection _defaultRequestHeaders;
    private readonly string _relativeUrl;
    readonly ApiClient _client = new ApiClient();

    public RestApiClient(HttpClient client, ServiceConfig configuration) : base(configuration.GetBaseUrl(), client)
    {
        _retryHandler = new RetryHandler(configuration);
        // Only the first value of each header is kept, headers with no values are skipped, and a
        // null client yields an empty collection.
        _defaultRequestHeaders = ToNameValueCollection(client);
        _relativeUrl = GetBasePath() + StringPool.GetString(744416480);
    }

    private static NameValueCollection ToNameValueCollection(HttpClient client)
    {
        var nameValueCollection = new NameValueCollection();

        if (client?.DefaultRequestHeaders != null)
        {
            foreach (var header in client?.DefaultRequestHeaders)
            {
                if (header.Key != null && header.Value != null && header.Value.Any())
                {
                    nameValueCollection.Add(header.Key, header.Value.First());
                }
            }
        }

        return nameValueCollection;
    }

    private T HandleRequest<T>(Func<ApiClient.ApiResponse> requestFunc)
    {
        try
        {
            // Only WebException is caught, so JSON deserialization errors propagate unchanged.
            var deserializedObj = JsonConvert.DeserializeObject<T>(requestFunc.Invoke().ReadContent(), GetSerializerSettings());

            return deserializedObj;
        }
        catch (WebException e)
        {
            // With no response there is no status or body to report, so the original exception is
            // rethrown with its stack intact.
            if (e.Response == null)
                throw;

            using (var response = (HttpWebResponse)e.Response)
            using (var errorResponseStream = new StreamReader(response.GetResponseStream()))
            {
                var responseData = errorResponseStream.ReadToEnd();

                var headers = ToDictionary(response.Headers);
                var statusCode = (int)response.StatusCode;

                switch (statusCode)
                {
                    case (int)HttpStatusCode.BadRequest:
                    case (int)HttpStatusCode.NotFound:
                    // For 400, 404 and 429 the body is parsed as ProblemDetails and attached to
                    // the exception; any other status gets a plain ApiException with the raw body.
                    case 429:
                    {
                        var deserializedError = JsonConvert.DeserializeObject<ProblemDetails>(responseData, GetSerializerSettings());
                        throw new TypedApiException<ProblemDetails>(StringPool.GetString(744416578), statusCode, responseData, headers, deserializedError, null);
                    }

                    default:
                        throw new ApiException(string.Format(StringPool.GetString(744416670), statusCode), statusCode, responseData, headers, null);
                }
            }
        }
    }

    private static IReadOnlyDictionary<string, IEnumerable<string>> ToDictionary(WebHeaderCollection collection)
    {
        var keys = collection.AllKeys;
        // Each name in AllKeys appears once, so ToDictionary meets no duplicate keys, and a name
        // with no values maps to an empty sequence rather than null.
        var dictionary = keys.ToDictionary(k => k, k =>
        {
            var values = collection.GetValues(k);
            return values ?? Enumerable.Empty<string>();
        });

        return dictionary;
    }
}
