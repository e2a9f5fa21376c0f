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

/// <summary>
/// Internal helper class that helps with making Http requests to the REST API.
/// </summary>
internal sealed class RestApiClient
{
	private string authorization;
	private List<KeyValuePair<string, string>> additionalHttpHeaders;

	public string GetAuthorization() => this.authorization;

	public void SetAuthorization(string value) => this.authorization = value;

	public List<KeyValuePair<string, string>> GetHeaders() => this.additionalHttpHeaders;

	public void SetHeaders(List<KeyValuePair<string, string>> value) => this.additionalHttpHeaders = value;

	/// <summary>
	/// Performs a HttpRequest to the specified endpoint.
	/// </summary>
	/// <param name="url">The URL of the endpoint.</param>
	/// <param name="queryStrings">The values to add as request headers.</param>
	/// <returns>A <see cref="RestApiClient.ApiResponse" /> instance containing the response.</returns>
	public ApiResponse Get(string url, NameValueCollection queryStrings)
		=> this.Send(HttpMethod.Get, url, null, queryStrings, null);

	/// <summary>
	/// Performs a POST-based HttpRequest to the specified endpoint with the specified body.
	/// </summary>
	/// <param name="url">The URL of the endpoint.</param>
	/// <param name="bodyObject">The body of the request that will be serialized.</param>
	/// <param name="queryStrings">The values to add as request headers.</param>
	/// <returns>A <see cref="RestApiClient.ApiResponse" /> instance containing the response.</returns>
	public ApiResponse Post(string url, object bodyObject, NameValueCollection queryStrings)
		=> this.Send(HttpMethod.Post, url, bodyObject, queryStrings, null);

	/// <summary>
	/// Performs a PUT-based HttpRequest to the specified endpoint with the specified body.
	/// </summary>
	/// <param name="url">The URL of the endpoint.</param>
	/// <param name="bodyObject">The body of the request that will be serialized.</param>
	/// <param name="queryStrings">The values to add as request headers.</param>
	/// <returns>A <see cref="RestApiClient.ApiResponse" /> instance containing the response.</returns>
	public ApiResponse Put(string url, object bodyObject, NameValueCollection queryStrings)
		=> this.Send(HttpMethod.Put, url, bodyObject, queryStrings, null);

	/// <summary>
	/// Performs a serialized HttpRequest to the specified endpoint.
	/// </summary>
	/// <param name="method">The HTTP method.</param>
	/// <param name="url">The URL to.</param>
	/// <param name="bodyObject">The body to be serialized.</param>
	/// <param name="queryStrings">The values to add as request headers.</param>
	/// <param name="timeout">The optional timeout.</param>
	/// <returns>A <see cref="RestApiClient.ApiResponse" /> instance containing the response.</returns>
	public ApiResponse Send(
		HttpMethod method,
		string url,
		object bodyObject,
		NameValueCollection queryStrings,
		int? timeout)
	{
		HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
		httpWebRequest.Method = method.Method;
		httpWebRequest.Accept = "application/json";
		if (timeout.HasValue)
		{
			httpWebRequest.Timeout = timeout.Value;
			httpWebRequest.ReadWriteTimeout = timeout.Value;
		}
		if (this.GetAuthorization() != null)
			httpWebRequest.Headers.Add(HttpRequestHeader.Authorization, this.GetAuthorization());
		if (queryStrings != null)
		{
			foreach (string key in queryStrings.AllKeys)
			{
				string values = queryStrings.GetValues(key).SingleOrDefault();
				httpWebRequest.Headers.Add(key, values);
			}
		}
		if (this.GetHeaders() != null)
		{
			foreach (KeyValuePair<string, string> additionalHttpHeader in this.GetHeaders())
				httpWebRequest.Headers.Add(additionalHttpHeader.Key, additionalHttpHeader.Value);
		}
		if (bodyObject != null)
		{
			string contentType;
			string str = RestApiClient.SerializeBody(bodyObject, out contentType);
			byte[] bytes = Encoding.UTF8.GetBytes(str);
			httpWebRequest.ContentLength = bytes.Length;
			httpWebRequest.ContentType = contentType;
			using (Stream requestStream = httpWebRequest.GetRequestStream())
				requestStream.Write(bytes, 0, bytes.Length);
		}
		return new ApiResponse((HttpWebResponse)httpWebRequest.GetResponse());
	}

	public static string SerializeBody(object bodyObject, out string contentType)
	{
		if (bodyObject is NameValueCollection nameValueCollection)
		{
			contentType = "application/x-www-form-urlencoded";
			string str = nameValueCollection.ToString();
			if (str == "System.Collections.Specialized.NameValueCollection")
				throw new ArgumentException("Unable to parse body of request", "bodyObject");
			return str;
		}
		JsonSerializerSettings settings1 = new JsonSerializerSettings()
		{
			NullValueHandling = NullValueHandling.Ignore,
			ContractResolver = new DefaultContractResolver()
			{
				NamingStrategy = new CamelCaseNamingStrategy()
			}
		};
		contentType = "application/json";
		return JsonConvert.SerializeObject(bodyObject, settings1);
	}

	public sealed class ApiResponse
	{
		private readonly HttpWebResponse response;

		public ApiResponse(HttpWebResponse response)
		{
			this.response = response;
		}

		public bool IsSuccess()
		{
			int statusCode = (int)this.response.StatusCode;
			return statusCode >= 200 && statusCode < 300;
		}

		public string ReadContent()
		{
			if (this.response.StatusCode == HttpStatusCode.NoContent)
				return null;
			string content;
			using (Stream responseStream = this.response.GetResponseStream())
			using (StreamReader reader = new StreamReader(responseStream))
				content = reader.ReadToEnd();
			if (!this.IsSuccess())
				throw new WebException(content);
			return content;
		}
	}
}
