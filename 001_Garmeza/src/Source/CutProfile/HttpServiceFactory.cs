using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

/// <summary>
/// The clients of the shard (service discovery) service that ProjectSession uses, over HTTP with JSON bodies, made from the
/// session's client options (service address, the access token of the chosen authentication, extra headers, time-out, error callback).
/// The generated clients of the service are lost; their requests follow the members of the client interfaces
/// (resources, a project's shard, a project's items, files and items by id).
/// </summary>
internal sealed class HttpServiceFactory : IClientFactory
{
    private readonly ClientOptions options;

    public HttpServiceFactory(ClientOptions options)
    {
        options.Validate();
        this.options = options;
    }

    public IFilesClient CreateClient1(AuthType authType) => new ShardServiceClient(options, authType);

    public IItemsClient CreateItemsClient(AuthType authType) => new ShardServiceClient(options, authType);

    public IItemClient CreateListClient(AuthType authType) => new ShardServiceClient(options, authType);

    public IResourceClient CreateResourceClient(AuthType authType) => new ShardServiceClient(options, authType);

    public ICadClient CreateCadClient(AuthType authType) => new ShardServiceClient(options, authType);
}

internal sealed class ShardServiceClient : IFilesClient, IItemsClient, IItemClient, IResourceClient, ICadClient
{
    private readonly ClientOptions options;
    private readonly AuthType authType;

    public ShardServiceClient(ClientOptions options, AuthType authType)
    {
        this.options = options;
        this.authType = authType;
    }

    private static string Query(params (string Name, object Value)[] parameters)
    {
        string[] parts = parameters.Where(p => p.Value != null)
            .Select(p => Uri.EscapeDataString(p.Name) + "=" + Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture).ToLowerInvariant()))
            .ToArray();
        return parts.Length == 0 ? string.Empty : "?" + string.Join("&", parts);
    }

    private static string Escape(string value) => Uri.EscapeDataString(value ?? string.Empty);

    private async Task<T> SendAsync<T>(HttpMethod method, string path, object body, CancellationToken cancellationToken)
    {
        using (HttpClient client = new HttpClient { BaseAddress = new Uri(options.GetServiceUrl().TrimEnd('/') + "/"), Timeout = options.GetTimeout() })
        using (HttpRequestMessage request = new HttpRequestMessage(method, path))
        {
            string token;
            if (options.GetCredentials() != null && options.GetCredentials().TryGetValue(authType, out token))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            foreach (KeyValuePair<string, string> header in ClientOptions.AddEnvironmentInfo(options.GetExtraHeaders()))
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request, cancellationToken).ConfigureAwait(false))
                {
                    string text = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new RemoteXmlClient.ClientException(string.Format("{0} {1} failed: {2} {3}", method, path, (int)response.StatusCode, text));
                    }
                    return string.IsNullOrEmpty(text) ? default(T) : JsonConvert.DeserializeObject<T>(text);
                }
            }
            catch (Exception ex)
            {
                options.GetErrorCallback()?.Invoke(ex.Message, ex);
                throw;
            }
        }
    }

    private T Send<T>(HttpMethod method, string path, object body)
    {
        return Task.Run(() => SendAsync<T>(method, path, body, CancellationToken.None)).GetAwaiter().GetResult();
    }

    // resources (the shards of the service)
    public ICollection<ShardInfo> GetResources(bool? flag) => Send<List<ShardInfo>>(HttpMethod.Get, "resources" + Query(("includeUnavailable", flag)), null);

    public async Task<ICollection<ShardInfo>> GetResourcesAsync(bool? flag, CancellationToken cancellationToken) => await SendAsync<List<ShardInfo>>(HttpMethod.Get, "resources" + Query(("includeUnavailable", flag)), null, cancellationToken).ConfigureAwait(false);

    public ShardInfo CreateResource(ShardInfo resource) => Send<ShardInfo>(HttpMethod.Post, "resources", resource);

    public Task<ShardInfo> CreateResourceAsync(ShardInfo resource, CancellationToken cancellationToken) => SendAsync<ShardInfo>(HttpMethod.Post, "resources", resource, cancellationToken);

    public ShardInfo GetResource(string id) => Send<ShardInfo>(HttpMethod.Get, "resources/" + Escape(id), null);

    public Task<ShardInfo> GetResourceAsync(string id, CancellationToken cancellationToken) => SendAsync<ShardInfo>(HttpMethod.Get, "resources/" + Escape(id), null, cancellationToken);

    public ShardInfo UpdateResource(string id, ShardInfo resource) => Send<ShardInfo>(HttpMethod.Put, "resources/" + Escape(id), resource);

    public Task<ShardInfo> UpdateResourceAsync(string id, ShardInfo resource, CancellationToken cancellationToken) => SendAsync<ShardInfo>(HttpMethod.Put, "resources/" + Escape(id), resource, cancellationToken);

    public void DeleteResource(string id) => Send<object>(HttpMethod.Delete, "resources/" + Escape(id), null);

    public Task DeleteResourceAsync(string id, CancellationToken cancellationToken) => SendAsync<object>(HttpMethod.Delete, "resources/" + Escape(id), null, cancellationToken);

    public ShardInfo GetDefaultResource() => Send<ShardInfo>(HttpMethod.Get, "resources/default", null);

    public Task<ShardInfo> GetDefaultResourceAsync(CancellationToken cancellationToken) => SendAsync<ShardInfo>(HttpMethod.Get, "resources/default", null, cancellationToken);

    // the shard that holds a project
    public ShardInfo GetShardInfo(string projectId) => Send<ShardInfo>(HttpMethod.Get, "projects/" + Escape(projectId) + "/shard", null);

    public Task<ShardInfo> GetShardInfoAsync(string projectId, CancellationToken cancellationToken) => SendAsync<ShardInfo>(HttpMethod.Get, "projects/" + Escape(projectId) + "/shard", null, cancellationToken);

    // a project's items
    public ICollection<SiteRightRequest> GetItems(string projectId, int? skip, int? take) => Send<List<SiteRightRequest>>(HttpMethod.Get, "projects/" + Escape(projectId) + "/items" + Query(("skip", skip), ("take", take)), null);

    public async Task<ICollection<SiteRightRequest>> GetItemsAsync(string projectId, int? skip, int? take, CancellationToken cancellationToken) => await SendAsync<List<SiteRightRequest>>(HttpMethod.Get, "projects/" + Escape(projectId) + "/items" + Query(("skip", skip), ("take", take)), null, cancellationToken).ConfigureAwait(false);

    public ICollection<SiteRightRequest> SetItems(string projectId, IEnumerable<SiteRightRequest> items, bool? replace) => Send<List<SiteRightRequest>>(HttpMethod.Put, "projects/" + Escape(projectId) + "/items" + Query(("replace", replace)), items);

    public async Task<ICollection<SiteRightRequest>> SetItemsAsync(string projectId, IEnumerable<SiteRightRequest> items, bool? replace, CancellationToken cancellationToken) => await SendAsync<List<SiteRightRequest>>(HttpMethod.Put, "projects/" + Escape(projectId) + "/items" + Query(("replace", replace)), items, cancellationToken).ConfigureAwait(false);

    public ICollection<SiteRightRequest> GetItemsByIds(string projectId, IEnumerable<string> ids) => Send<List<SiteRightRequest>>(HttpMethod.Post, "projects/" + Escape(projectId) + "/items/byIds", ids);

    public async Task<ICollection<SiteRightRequest>> GetItemsByIdsAsync(string projectId, IEnumerable<string> ids, CancellationToken cancellationToken) => await SendAsync<List<SiteRightRequest>>(HttpMethod.Post, "projects/" + Escape(projectId) + "/items/byIds", ids, cancellationToken).ConfigureAwait(false);

    // files by id
    public ICollection<FileJsonModel> GetFiles(string id, int? skip, int? take) => Send<List<FileJsonModel>>(HttpMethod.Get, "files/" + Escape(id) + Query(("skip", skip), ("take", take)), null);

    public async Task<ICollection<FileJsonModel>> GetFilesAsync(string id, int? skip, int? take, CancellationToken cancellationToken) => await SendAsync<List<FileJsonModel>>(HttpMethod.Get, "files/" + Escape(id) + Query(("skip", skip), ("take", take)), null, cancellationToken).ConfigureAwait(false);

    public ICollection<FileJsonModel> SaveFiles(string id, IEnumerable<FileJsonModel> files, bool? flag) => Send<List<FileJsonModel>>(HttpMethod.Put, "files/" + Escape(id) + Query(("replace", flag)), files);

    public async Task<ICollection<FileJsonModel>> SaveFilesAsync(string id, IEnumerable<FileJsonModel> files, bool? flag, CancellationToken cancellationToken) => await SendAsync<List<FileJsonModel>>(HttpMethod.Put, "files/" + Escape(id) + Query(("replace", flag)), files, cancellationToken).ConfigureAwait(false);

    public ShardInfo GetFile(string id) => Send<ShardInfo>(HttpMethod.Get, "files/" + Escape(id) + "/shard", null);

    public Task<ShardInfo> GetFileAsync(string id, CancellationToken cancellationToken) => SendAsync<ShardInfo>(HttpMethod.Get, "files/" + Escape(id) + "/shard", null, cancellationToken);

    // items by id
    public ICollection<TenderPayload> GetItems(string id) => Send<List<TenderPayload>>(HttpMethod.Get, "items/" + Escape(id), null);

    public async Task<ICollection<TenderPayload>> GetItemsAsync(string id, CancellationToken cancellationToken) => await SendAsync<List<TenderPayload>>(HttpMethod.Get, "items/" + Escape(id), null, cancellationToken).ConfigureAwait(false);

    public ICollection<TenderPayload> SaveItems(string id, IEnumerable<TenderPayload> items, bool? flag) => Send<List<TenderPayload>>(HttpMethod.Put, "items/" + Escape(id) + Query(("replace", flag)), items);

    public async Task<ICollection<TenderPayload>> SaveItemsAsync(string id, IEnumerable<TenderPayload> items, bool? flag, CancellationToken cancellationToken) => await SendAsync<List<TenderPayload>>(HttpMethod.Put, "items/" + Escape(id) + Query(("replace", flag)), items, cancellationToken).ConfigureAwait(false);

    public ShardInfo GetItem(string id) => Send<ShardInfo>(HttpMethod.Get, "items/" + Escape(id) + "/shard", null);

    public Task<ShardInfo> GetItemAsync(string id, CancellationToken cancellationToken) => SendAsync<ShardInfo>(HttpMethod.Get, "items/" + Escape(id) + "/shard", null, cancellationToken);
}
