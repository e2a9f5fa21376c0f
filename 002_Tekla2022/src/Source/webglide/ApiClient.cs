/*
 * Sends synchronous HTTP requests through HttpWebRequest and wraps each reply for reading. An
 * instance holds an optional authorization token and a list of default headers, and Send applies
 * both to every request it builds. Get, Post and Put all delegate to Send. Send turns the request
 * object into a body through SerializeBody, writes that body and returns an ApiResponse around the
 * response. ApiResponse reads the body as a string and raises a WebException when the status falls
 * outside 2xx.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
#endregion

internal sealed class ApiClient
{
    private String _authToken;

    private List<KeyValuePair<String, String>> _defaultHeaders;

    public String GetAuthToken()
    {
        return this._authToken;
    }

    public void SetAuthToken(String value)
    {
        this._authToken = value;
    }

    public List<KeyValuePair<String, String>> GetDefaultHeaders()
    {
        return this._defaultHeaders;
    }

    public void SetDefaultHeaders(List<KeyValuePair<String, String>> value)
    {
        this._defaultHeaders = value;
    }

    public ApiResponse Send(
        HttpMethod httpMethod,
        String url,
        Object request,
        NameValueCollection headers = null,
        Int32? timeout = null)
    {
        var webRequest = (HttpWebRequest)WebRequest.Create(url);

        webRequest.Method = httpMethod.Method;

        webRequest.Accept = "application/json";

        // A timeout, when given, is in milliseconds and applies both to the wait for a response
        // and to stream reads and writes. When it is null, the HttpWebRequest defaults stay in
        // place.
        if (timeout != null)
        {
            webRequest.Timeout = timeout.Value;
            webRequest.ReadWriteTimeout = timeout.Value;
        }

        if (this.GetAuthToken() != null)
        {
            // The token is sent as the whole Authorization value, so any scheme prefix must
            // already be part of the stored string.
            webRequest.Headers.Add(HttpRequestHeader.Authorization, this.GetAuthToken());
        }

        if (headers != null)
        {
            foreach (String key in headers.AllKeys)
            {
                // SingleOrDefault throws if a key carries more than one value, so each per-call
                // header must have exactly one value.
                String value = headers.GetValues(key).SingleOrDefault();
                webRequest.Headers.Add(key, value);
            }
        }

        // Default headers are added after the per-call ones, and WebHeaderCollection.Add appends
        // to an existing name rather than replacing it, so a name present in both sends both
        // values.
        if (this.GetDefaultHeaders() != null)
        {
            foreach (KeyValuePair<String, String> pair in this.GetDefaultHeaders())
            {
                webRequest.Headers.Add(pair.Key, pair.Value);
            }
        }

        String requestJson = null;

        // With no request object, no body, length or content type is set; this is how Get sends a
        // request without a body.
        if (request != null)
        {
            String contentType;
            requestJson = SerializeBody(request, out contentType);

            Byte[] postBinaryData = Encoding.UTF8.GetBytes(requestJson);

            // ContentLength is the UTF-8 byte count, not the character count, and it must be set
            // before the request stream is opened.
            webRequest.ContentLength = postBinaryData.Length;
            webRequest.ContentType = contentType;

            using (Stream requestStream = webRequest.GetRequestStream())
            {
                requestStream.Write(postBinaryData, 0, postBinaryData.Length);
            }
        }

        return new ApiResponse((HttpWebResponse)webRequest.GetResponse());
    }

    public ApiResponse Get(String url, NameValueCollection headers = null)
    {
        return this.Send(HttpMethod.Get, url, null, headers);
    }

    public ApiResponse Post(String url, Object request, NameValueCollection headers = null)
    {
        return this.Send(HttpMethod.Post, url, request, headers);
    }

    public ApiResponse Put(String url, Object request, NameValueCollection headers = null)
    {
        return this.Send(HttpMethod.Put, url, request, headers);
    }

    /// <summary>
    /// A NameValueCollection becomes form-encoded text taken from the collection's ToString(). Any
    /// other object becomes camel-cased JSON with null members left out; for example, new { UserId
    /// = 5, Name = (string)null } gives {"userId":5}.
    /// </summary>
    public static String SerializeBody(Object request, out String contentType)
    {
        if (request is NameValueCollection content)
        {
            contentType = "application/x-www-form-urlencoded";

            var valueString = content.ToString();

            // An empty string means the collection produced nothing to send, and this is rejected
            // rather than posted as an empty form.
            if (valueString == "")
            {
                throw new ArgumentException("Could not serialize request", "request");
            }

            return valueString;
        }

        JsonSerializerSettings settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            ContractResolver = new DefaultContractResolver()
            {
                NamingStrategy = new CamelCaseNamingStrategy(),
            },
        };

        contentType = "application/json";

        return JsonConvert.SerializeObject(request, settings);
    }

    public sealed class ApiResponse
    {
        private readonly HttpWebResponse _response;

        public ApiResponse(HttpWebResponse response)
        {
            this._response = response;
        }

        /// <summary>
        /// Only codes 200 through 299 count as success: 204 qualifies, 301 does not.
        /// </summary>
        public bool IsSuccess()
        {
            int statusCode = (int)this._response.StatusCode;
            return statusCode >= 200 && statusCode < 300;
        }

        public String ReadContent()
        {
            // A 204 reply has no body, so null is returned without opening the stream or checking
            // the status.
            if (this._response.StatusCode == HttpStatusCode.NoContent)
            {
                return null;
            }

            String content = null;
            using (Stream responseStream = this._response.GetResponseStream())
            {
                using (StreamReader reader = new StreamReader(responseStream))
                {
                    content = reader.ReadToEnd();
                }
            }

            // The body is read first, so a failing status is raised with the server's text as the
            // exception message.
            if (this.IsSuccess() == false)
            {
                throw new WebException(content);
            }

            return content;
        }
    }
}
