/*
 * Sends JSON POST requests to a remote service and turns the replies into typed responses or
 * HttpStatusException. Post serialises the request, builds the URI from the base address, the
 * subclass's service path and a relative path, and attaches the version, client-key and software
 * headers. CreateCancellation picks a deadline for each request type, and Send blocks on the
 * shared client with that token.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

internal abstract class ServiceClientBase
{
	/// <summary>
	/// One client is shared by all instances. Its 6-minute timeout only matters for requests whose
	/// own deadline is longer.
	/// </summary>
	private static readonly HttpClient httpClient = CreateHttpClient();

	private readonly string baseAddress;

	private readonly string clientKey;

	private readonly BimSoftware software;

	private readonly VersionNumber version;

	private readonly Dictionary<Type, TimeSpan> timeouts;

	public abstract string __n986cb8bdee304966232b8831();

	protected ServiceClientBase(string baseAddress, string clientKey, string version, BimSoftware software, Dictionary<Type, TimeSpan> timeouts)
	{
		this.baseAddress = baseAddress;
		this.clientKey = clientKey;
		this.version = new VersionNumber(version);
		this.software = software;
		// A null map sends every request to the 2-minute default in CreateCancellation.
		this.timeouts = timeouts ?? new Dictionary<Type, TimeSpan>();
	}

	private static HttpClient CreateHttpClient()
	{
		return new HttpClient
		{
			Timeout = TimeSpan.FromMinutes(6.0)
		};
	}

	protected TResponse Post<TResponse>(RequestBase<TResponse> request, string relativePath) where TResponse : ListingBase
	{
		string content = JsonConvert.SerializeObject(request);
		Uri serviceUri = new Uri(baseAddress + __n986cb8bdee304966232b8831());
		using (HttpRequestMessage httpRequestMessage = new HttpRequestMessage())
		{
			httpRequestMessage.Method = HttpMethod.Post;
			httpRequestMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(StringPool.GetString(744416733)));
			httpRequestMessage.Content = new StringContent(content, Encoding.UTF8);
			httpRequestMessage.Content.Headers.ContentType = new MediaTypeHeaderValue(StringPool.GetString(744416733));
			httpRequestMessage.Headers.Add(StringPool.GetString(744452846), version.GetSource());
			httpRequestMessage.Headers.Add(StringPool.GetString(744418522), clientKey);
			httpRequestMessage.Headers.Add(StringPool.GetString(744418513), software.ToString());
			// Relative resolution follows Uri rules: if the service path does not end with a
			// slash, relativePath replaces its last segment instead of being appended.
			httpRequestMessage.RequestUri = new Uri(serviceUri, relativePath);
			try
			{
				using (CancellationTokenSource cancellation = CreateCancellation(request))
				{
					using (HttpResponseMessage httpResponseMessage = Send(httpRequestMessage, cancellation))
					{
						// The body is read before the status check because both the success branch
						// and the error branch parse it.
						string body = httpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false).GetAwaiter()
							.GetResult();
						if (httpResponseMessage.StatusCode == HttpStatusCode.OK)
						{
							return JsonConvert.DeserializeObject<TResponse>(body);
						}
						string correlationId = string.Empty;
						string errorMessage;
						try
						{
							// A body that is not valid JSON, or that deserialises to null, throws
							// here. Post then falls back to the reason phrase and an empty
							// correlation id.
							bci error = JsonConvert.DeserializeObject<bci>(body);
							errorMessage = error.ErrorMessage;
							correlationId = error.CorrelationId;
						}
						catch
						{
							errorMessage = httpResponseMessage.ReasonPhrase;
						}
						throw new HttpStatusException(string.Format(StringPool.GetString(744452892), httpResponseMessage.StatusCode, errorMessage, correlationId), httpResponseMessage.StatusCode);
					}
				}
			}
			catch (OperationCanceledException ex)
			{
				// Both the token deadline and the HttpClient timeout surface as
				// OperationCanceledException and are reported as RequestTimeout. The
				// HttpStatusException thrown above is not caught here.
				throw new HttpStatusException(StringPool.GetString(744452947), HttpStatusCode.RequestTimeout, ex);
			}
		}
	}

	private static HttpResponseMessage Send(HttpRequestMessage request, CancellationTokenSource cancellation)
	{
		return httpClient.SendAsync(request, cancellation?.Token ?? CancellationToken.None).ConfigureAwait(continueOnCapturedContext: false).GetAwaiter()
			.GetResult();
	}

	private CancellationTokenSource CreateCancellation<TResponse>(RequestBase<TResponse> request) where TResponse : ListingBase
	{
		CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
		TimeSpan value;
		// The lookup is keyed by the request's runtime type. A missing entry or TimeSpan.Zero
		// means 2 minutes, so a map of {SomeRequest: 30 s} cancels that type after 30 s and every
		// other type after 2 minutes.
		if (!timeouts.TryGetValue(request.GetType(), out value) || value == TimeSpan.Zero)
		{
			cancellationTokenSource.CancelAfter(TimeSpan.FromMinutes(2.0));
			return cancellationTokenSource;
		}
		cancellationTokenSource.CancelAfter(value);
		return cancellationTokenSource;
	}
}
