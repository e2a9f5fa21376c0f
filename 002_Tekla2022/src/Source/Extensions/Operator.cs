/*
 * Client built from a service config's base URL and an HttpClient, with a retry handler from that
 * config.
 */
using System.Net.Http;

sealed class RemoteItemClient : RemoteClientBase
{
    private readonly RetryHandler retryHandler;

    public RemoteItemClient(HttpClient httpClient, ServiceConfig config)
        : base(config.GetBaseUrl(), httpClient) =>
        this.retryHandler = new RetryHandler(config);
}
