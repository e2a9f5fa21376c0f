/*
 * Runs HTTP requests through a WebRequestClient, deserializes successful JSON bodies into the
 * caller's requested type, and turns web failures that carry a response into ApiException objects
 * holding the status, body and headers. The constructor copies the HttpClient's default headers
 * into a flat collection and builds a resource URL by appending a StringTable entry to the base
 * URL. Execute takes each request as a delegate, so sending the request and handling its errors
 * happen in one place.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

internal sealed class ApiClient2 : RestApiClientBase
{
    private readonly RequestOptions options;
    private readonly NameValueCollection defaultHeaders;
    private readonly string resourceUrl;
    private readonly WebRequestClient webClient = new WebRequestClient();

    public ApiClient2(HttpClient httpClient, ConnectionSettings settings) : base(settings.GetApiUrl(), httpClient)
    {
        options = new RequestOptions(settings);
        // Only the first value of each default header is kept.
        defaultHeaders = ReadDefaultHeaders(httpClient);
        resourceUrl = GetBaseUrl() + StringTable.Get(-260688596);
    }

    private static NameValueCollection ReadDefaultHeaders(HttpClient httpClient)
    {
        NameValueCollection headers = new NameValueCollection();
        // A null client or null header collection gives an empty collection instead of an
        // exception.
        if (httpClient?.DefaultRequestHeaders != null)
        {
            foreach (KeyValuePair<string, IEnumerable<string>> header in httpClient.DefaultRequestHeaders)
            {
                if (header.Key == null)
                {
                    continue;
                }
                // Headers without values are skipped; for a header with values "a" and "b", only
                // "a" is stored.
                if (header.Value != null && header.Value.Any())
                {
                    headers.Add(header.Key, header.Value.First());
                }
            }
        }
        return headers;
    }

    private T Execute<T>(Func<WebRequestClient.ApiResponse> request)
    {
        try
        {
            return JsonConvert.DeserializeObject<T>(request().ReadContent(), GetJsonSettings());
        }
        catch (WebException ex)
        {
            HttpWebResponse response = (HttpWebResponse)ex.Response;
            if (response == null)
            {
                // With no response attached, for example after a connection failure, the original
                // exception is rethrown with its stack intact.
                throw;
            }
            // The response is disposed once its body is read, because the exception that is thrown
            // next carries only copies of its data.
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string body = reader.ReadToEnd();
                IReadOnlyDictionary<string, IEnumerable<string>> headers = ToHeaderDictionary(response.Headers);
                int status = (int)response.StatusCode;
                // Statuses 400, 404 and 429 have their body parsed as ErrorDetails and are thrown
                // as ApiException<ErrorDetails>; a body that is not valid JSON makes the
                // deserializer throw first. Any other status, such as 500, gets a plain
                // ApiException whose message has the status formatted into it.
                if (status == 400 || status == 404 || status == 429)
                {
                    ErrorDetails error = JsonConvert.DeserializeObject<ErrorDetails>(body, GetJsonSettings());
                    throw new ApiException<ErrorDetails>(StringTable.Get(-260688754), status, body, headers, error, null);
                }
                throw new ApiException(string.Format(StringTable.Get(-260688814), status), status, body, headers, null);
            }
        }
    }

    private static IReadOnlyDictionary<string, IEnumerable<string>> ToHeaderDictionary(WebHeaderCollection headers)
    {
        // A key whose GetValues returns null maps to an empty sequence, so callers never receive
        // null values.
        return headers.AllKeys.ToDictionary<string, string, IEnumerable<string>>(
            key => key,
            key => headers.GetValues(key) ?? Enumerable.Empty<string>());
    }
}
