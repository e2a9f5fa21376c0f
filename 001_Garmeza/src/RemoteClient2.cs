using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;

internal sealed class RemoteClient2 : ClientBase
{
    readonly PluginWebApi webApi;

    public RemoteClient2(HttpClient httpClient, ClientOptions options) :
        base(options.GetServiceUrl(), httpClient) =>
        webApi = new PluginWebApi(options);

    Task<ShardInfo> RequestShardAsync(string key, CancellationToken cancellationToken)
        => __n511ae5e3ac82cd48fb178987(key, cancellationToken);

    ShardInfo RequestShard(string key)
        => __n4a0b5a9208de2f026168c621(key);

    sealed class AsyncRequest
    {
        public RemoteClient2 Client;
        public string Key;

        internal Task<ShardInfo> RunAsync()
            => Client.RequestShardAsync(Key, default(CancellationToken));
    }

    sealed class SyncRequest
    {
        public RemoteClient2 Client;
        public string Key;

        internal ShardInfo Run()
            => Client.RequestShard(Key);
    }
}
