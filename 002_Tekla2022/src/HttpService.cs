/*
 * Wraps one process-wide HttpClient in blocking calls that download to a file, read a response as
 * text or bytes, or post a string. Each of these goes through SendChecked, which calls SendRequest
 * and rejects non-success statuses, so callers see every failure as a WebException. The timeout
 * and the encoding are per-instance settings read on each call, while the client is static and
 * created by the first instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

internal sealed class HttpService
{
    /// <summary>
    /// Shared by all instances; later instances reuse the one built first.
    /// </summary>
    private static HttpClient? client;

    /// <summary>
    /// How long the client should wait for a response until the request is cancelled. Default 100 seconds.
    /// </summary>
    private TimeSpan timeOutDuration = TimeSpan.FromSeconds(100);

    /// <summary>
    /// The encoding to use when working with strings. Default UTF-8
    /// </summary>
    private Encoding encoding = Encoding.UTF8;

    public HttpService()
    {
        if (client == null)
        {
            client = new HttpClient(new HttpClientHandler());

            // Timeout event is already handled further down
            client.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
        }
    }

    public TimeSpan GetRequestTimeout()
    {
        return timeOutDuration;
    }

    public void SetRequestTimeout(TimeSpan duration)
    {
        timeOutDuration = duration;
    }

    public Encoding GetEncoding()
    {
        return encoding;
    }

    public void SetEncoding(Encoding encoding)
    {
        this.encoding = encoding;
    }

    public HttpResponseMessage SendRequest(HttpRequestMessage request)
    {
        // The source cancels its token after GetRequestTimeout, 100 seconds unless changed; this
        // takes the place of the client's infinite timeout.
        CancellationTokenSource cts = new CancellationTokenSource(GetRequestTimeout());
        try
        {
            // ResponseHeadersRead completes the task once headers arrive, so the token bounds only
            // that wait, not the later body read.
            ConfiguredTaskAwaitable<HttpResponseMessage> task = client!.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cts.Token).ConfigureAwait(false);

            // GetResult rethrows the original exception rather than an AggregateException, so the
            // catch clauses below can match it.
            return task.GetAwaiter().GetResult();
        }
        catch (HttpRequestException e)
        {
            throw new WebException(StringPool.GetString(744462373), e);
        }
        catch (TaskCanceledException e)
        {
            // Raised when the token fires; it is wrapped like a transport failure, with the
            // original kept as the inner exception.
            throw new WebException(StringPool.GetString(744462403), e);
        }
    }

    public HttpResponseMessage SendChecked(HttpRequestMessage request)
    {
        HttpResponseMessage response = SendRequest(request);

        // Any status outside 200–299 throws, with the status enum name appended, for example
        // NotFound for 404.
        if (!response.IsSuccessStatusCode) throw new WebException(StringPool.GetString(744462439) + response.StatusCode);

        return response;
    }

    public void DownloadToFile(string address, string destination)
    {
        DownloadToFile(new Uri(address), destination);
    }

    public void DownloadToFile(Uri address, string destination)
    {
        using Stream output = File.Create(destination);
        // The file is created or truncated before sending, so a failed request leaves it empty.
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, address);

        ConfiguredTaskAwaitable<Stream> task = SendChecked(request).Content.ReadAsStreamAsync().ConfigureAwait(false);

        task.GetAwaiter().GetResult().CopyTo(output);
    }

    public string GetString(string address)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, address);
        // The body is decoded with the configured encoding, not with any charset header the
        // response declares.
        return new StreamReader(SendChecked(request).Content.ReadAsStreamAsync().ConfigureAwait(false).GetAwaiter().GetResult(), GetEncoding()).ReadToEnd();
    }

    public byte[] GetBytes(string address)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, address);
        HttpResponseMessage response = SendChecked(request);

        using MemoryStream responseStream = new MemoryStream();
        response.Content.ReadAsStreamAsync().ConfigureAwait(false).GetAwaiter().GetResult().CopyTo(responseStream);
        return responseStream.ToArray();
    }

    public string PostString(string address, string data)
    {
        HttpRequestMessage request = new HttpRequestMessage
        {
            Method = HttpMethod.Post,
            RequestUri = new Uri(address),
            Content = new StringContent(data, encoding)
        };

        ConfiguredTaskAwaitable<Stream> task = SendChecked(request).Content.ReadAsStreamAsync().ConfigureAwait(false);

        // The same field sets the request's charset and decodes the reply.
        return new StreamReader(task.GetAwaiter().GetResult(), encoding).ReadToEnd();
    }
}
