using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed class RemoteConfigFetcher : IChainable
{
    private static HttpClient CreateHttpClient()
    {
        return new HttpClient();
    }

    public string? GetChainName()
    {
        string? chainName = this.FetchConfig();
        if (string.IsNullOrWhiteSpace(chainName))
        {
            return this.nextPath?.GetChainName();
        }
        return chainName;
    }

    private string? FetchConfig()
    {
        string? result;
        try
        {
            using (CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(RemoteConfigFetcher.requestTimeout))
            {
                ConfiguredTaskAwaitable<HttpResponseMessage> configuredTaskAwaitable = RemoteConfigFetcher.httpClient.GetAsync(this.uri, cancellationTokenSource.Token).ConfigureAwait(false);
                HttpResponseMessage httpResponseMessage = configuredTaskAwaitable.GetAwaiter().GetResult();
                try
                {
                    httpResponseMessage.EnsureSuccessStatusCode();
                    long? contentLength = httpResponseMessage.Content.Headers.ContentLength;
                    long emptyLength = 0L;
                    if (contentLength.GetValueOrDefault() == emptyLength & (contentLength != null))
                    {
                        Logger.LogError(ResourceStrings.LookupString(-337365067) + this.uri + ResourceStrings.LookupString(-337364995), null);
                        result = null;
                    }
                    else
                    {
                        string content = httpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                        Logger.LogInfo(ResourceStrings.LookupString(-337365009), null);
                        result = content;
                    }
                }
                finally
                {
                    if (httpResponseMessage != null)
                    {
                        ((IDisposable)httpResponseMessage).Dispose();
                    }
                }
            }
        }
        catch (HttpRequestException ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337365055), ex);
            result = null;
        }
        catch (Exception ex)
        {
            Logger.LogError(ResourceStrings.LookupString(-337365378), ex);
            result = null;
        }
        return result;
    }

    public bool IsChainEnd()
    {
        return this.nextPath != null;
    }

    public IChainable? Chain(IChainable next)
    {
        if (next.IsChainEnd())
        {
            Logger.LogWarning(ResourceStrings.LookupString(-337365313), null);
            return null;
        }
        this.nextPath = next;
        return this;
    }

    public RemoteConfigFetcher(Calbedex.Plugins.Core.RPC.Environment environment)
    {
        this.uri = SystemHelpers.CombinePath(ResourceStrings.LookupString(-337365223), new string[]
        {
            environment.ToString().ToLowerInvariant(),
            ResourceStrings.LookupString(-337365172)
        });
    }

    private static readonly HttpClient httpClient = RemoteConfigFetcher.CreateHttpClient();

    private static readonly TimeSpan requestTimeout = TimeSpan.FromSeconds(30.0);

    private readonly string uri;

    private IChainable? nextPath;
}
