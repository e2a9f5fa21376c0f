using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

internal sealed partial class ApiClient
{
    /// <summary>
    /// Sends an error report to the service (POST {baseUrl}ErrorReport, JSON body) and returns the report as the service stored it.
    /// </summary>
    public async Task<ErrorReport> ProcessRequestAsync(ErrorReport report, CancellationToken cancellationToken)
    {
        if (report == null)
        {
            throw new ArgumentNullException(nameof(report));
        }

        using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, GetBaseUrl() + "ErrorReport"))
        {
            request.Content = new StringContent(JsonConvert.SerializeObject(report, GetSerializerSettings()), Encoding.UTF8, "application/json");
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            using (HttpResponseMessage response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
            {
                Dictionary<string, IEnumerable<string>> headers = response.Headers.ToDictionary(header => header.Key, header => header.Value);
                if (response.Content != null)
                {
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers)
                    {
                        headers[header.Key] = header.Value;
                    }
                }

                int status = (int)response.StatusCode;
                if (status == 200 || status == 201)
                {
                    ApiResponse<ErrorReport> result = await ReadObjectResponseAsync<ErrorReport>(response, headers, cancellationToken).ConfigureAwait(false);
                    return result.GetValue();
                }

                string text = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                throw new ApiException("The HTTP status code of the response was not expected (" + status + ").", status, text, headers, null);
            }
        }
    }
}
