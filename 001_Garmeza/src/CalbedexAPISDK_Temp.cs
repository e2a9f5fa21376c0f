using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Collections.Specialized;
using System.Text;
using Newtonsoft.Json;




internal sealed class ApiClient2
{
    string accessToken;
    /// <summary>Get the authorization string used in the authorization header towards the API</summary>
    public string GetAuthToken() { return accessToken; }
    /// <summary>Set the authorization string used in the authorization header towards the API</summary>
    public void SetAuthToken(string value) { accessToken = value; }

    List<KeyValuePair<string, string>> additionalHeaders;
    /// <summary>Get the additional HTTP headers to be supplied in requests towards the API</summary>
    public List<KeyValuePair<string, string>> GetDefaultHeaders() { return additionalHeaders; }
    /// <summary>Set the additional HTTP headers to be supplied in requests towards the API</summary>
    public void SetDefaultHeaders(List<KeyValuePair<string, string>> value) { additionalHeaders = value; }

    /// <summary>Send a GET request to the specified URL.</summary>
    /// <param name="url">The API URL.</param>
    /// <param name="headers">Additional HTTP headers to be included in the request.</param>
    public ApiResponse Get(string url, NameValueCollection headers)
    {
        return SendRequest(HttpMethod.Get, url, null, headers, null);
    }

    /// <summary>Send a POST request to the specified URL.</summary>
    /// <param name="url">The API URL.</param>
    /// <param name="value">The data to be submitted to the API in the request body.</param>
    /// <param name="headers">Additional HTTP headers to be included in the request.</param>
    public ApiResponse Post(string url, object value, NameValueCollection headers)
    {
        return SendRequest(HttpMethod.Post, url, value, headers, null);
    }

    /// <summary>Send a PUT request to the specified URL.</summary>
    /// <param name="url">The API URL.</param>
    /// <param name="value">The data to be submitted to the API in the request body.</param>
    /// <param name="headers">Additional HTTP headers to be included in the request.</param>
    public ApiResponse Put(string url, object value, NameValueCollection headers)
    {
        return SendRequest(HttpMethod.Put, url, value, headers, null);
    }
    /// <summary>Send a request towards the API.</summary>
    /// <param name="method">The HTTP method/verb for the request (i.e., GET, POST, etc.).</param>
    /// <param name="url">The API URL.</param>
    /// <param name="value">The data to be submitted to the API in the HTTP request content body.</param>
    /// <param name="headers">Additional HTTP headers to be included in the request.</param>
    /// <param name="timeO">Overrides the timeout and read/write timeout for the given request in milliseconds.</param>
    /// <returns>The result of the request.</returns>
    public ApiResponse SendRequest(HttpMethod method, string url, object value, NameValueCollection headers, int? timeO)
    {
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
        webRequest.Method = method.Method;
        webRequest.Accept = "application/json";
        if (timeO != null)
        {
            webRequest.Timeout = (int)timeO;
            webRequest.ReadWriteTimeout = (int)timeO;
        }

        if (GetAuthToken() != null) webRequest.Headers.Add(HttpRequestHeader.Authorization, GetAuthToken());
        if (headers != null)
        {
            foreach (string key in headers.AllKeys)
            {
                string val = headers.GetValues(key).SingleOrDefault();
                webRequest.Headers.Add(key, val);
            }
        }
        if (GetDefaultHeaders() != null)
        {
            foreach (var kvp in GetDefaultHeaders())
            {
                webRequest.Headers.Add(kvp.Key, kvp.Value);
            }
        }
        var requestContent = (string)null;
        if (value != null)
        {
            string contentType;
            requestContent = SerializeBody(value, out contentType);
            var requestContentBytes = Encoding.UTF8.GetBytes(requestContent);
            webRequest.ContentLength = requestContentBytes.Length;
            webRequest.ContentType = contentType;
            using (Stream requestStream = webRequest.GetRequestStream())
            {
                requestStream.Write(requestContentBytes, 0, requestContentBytes.Length);
            }
        }

        var response = (HttpWebResponse)webRequest.GetResponse();
        return new ApiResponse(response);
    }

    /// <summary>Serializes the given value object to JSON.</summary>
    /// <param name="value">Th value.</param>
    /// <param name="contentType">The content type of the serialized value.</param>
    /// <returns>The serialized value.</returns>

    public static string SerializeBody(object value, out string contentType)
    {
        NameValueCollection nameValue = value as NameValueCollection;
        if (nameValue != null)
        {
            contentType = "application/x-www-form-urlencoded";
            var returnValue = nameValue.ToString();
            if (returnValue == "null")
            {
                throw new ArgumentException("Invalid request value", "value");
            }

            return returnValue;
        }

        var settings = new JsonSerializerSettings()
        {
            ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver()
            {
                NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy()
            },
            NullValueHandling = NullValueHandling.Ignore
        };

        contentType = "application/json";
        return Newtonsoft.Json.JsonConvert.SerializeObject(value, settings);
    }

    public sealed class ApiResponse
    {
        private readonly HttpWebResponse webResponse;

        public ApiResponse(HttpWebResponse webResponse)
        {
            this.webResponse = webResponse;
        }

        /// <summary>Gets a value indicating whether the API request was successful.</summary>
        public bool IsSuccess()
        {
            int statusInt = (int)webResponse.StatusCode;
            return (statusInt < 300 && statusInt >= 200);
        }

        /// <summary>Gets the result of the API request.</summary>
        public string ReadContent()
        {
            if (webResponse.StatusCode == HttpStatusCode.NoContent) return null;

            string result = null;
            using (var s = webResponse.GetResponseStream())
            using (StreamReader sr = new StreamReader(s))
            {
                result = sr.ReadToEnd();
            }

            if (!IsSuccess())
            {
                throw new WebException(result);
            }


            return result;
        }

    }

}
