/*
 * Extends ApiService with a client built from an HttpClient and a ServiceConfig whose base URL
 * goes to the base constructor. A RetryHandler built from the same config is kept in a field. The
 * private Base methods forward their arguments unchanged to base-class members, in synchronous and
 * asynchronous forms. Each nested request class captures a client and arguments in public fields,
 * and its execute method calls one Base method. The fields must therefore be set before execution;
 * a null Client throws NullReferenceException.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

internal sealed class DataApiClient : ApiService
{
    private readonly RetryHandler retryHandler;
    /// <summary>
    /// The base URL is read from config once, at construction.
    /// </summary>
    public DataApiClient(HttpClient httpClient, ServiceConfig config) : base(config.GetBaseUrl(), httpClient)
    {
        retryHandler = new RetryHandler(config);
    }
    /// <summary>
    /// DebuggerHidden keeps the debugger from stepping into these one-line forwarders.
    /// </summary>
    [DebuggerHidden]
    private Task<ICollection<SiteRightDto>> BaseFetchPageAsync(string filter, int? page, int? pageSize, CancellationToken cancellationToken)
    {
        return base.__n9994cc704b353c7c2b611c08(filter, page, pageSize, cancellationToken);
    }
    [DebuggerHidden]
    private Task<ShardInfo> BaseFetchItemAsync(string itemId, CancellationToken cancellationToken)
    {
        return base.__n4f61d50685fe1e631f32b3b5(itemId, cancellationToken);
    }
    [DebuggerHidden]
    private Task<ICollection<SiteRightDto>> BaseUpdateItemsAsync(string itemId, IEnumerable<SiteRightDto> items, bool? overwrite, CancellationToken cancellationToken)
    {
        return base.__nef1e255f43d2c58b695f7249(itemId, items, overwrite, cancellationToken);
    }
    [DebuggerHidden]
    private ICollection<SiteRightDto> BaseFetchPage(string filter, int? page, int? pageSize)
    {
        return base.__n00f742ff7ca615fa05e4604c(filter, page, pageSize);
    }
    [DebuggerHidden]
    private ShardInfo BaseFetchItem(string itemId)
    {
        return base.__n1ef17589c12ee5060bd06743(itemId);
    }
    [DebuggerHidden]
    private ICollection<SiteRightDto> BaseUpdateItems(string itemId, IEnumerable<SiteRightDto> items, bool? overwrite)
    {
        return base.__n413196909be47ce131998dcf(itemId, items, overwrite);
    }
    /// <summary>
    /// Asynchronous paged fetch; default(CancellationToken) means the call cannot be cancelled
    /// through this request.
    /// </summary>
    private sealed class PagedFetchRequest
    {
        public DataApiClient Client;
        public string Filter;
        public int? Page;
        public int? PageSize;
        internal Task<ICollection<SiteRightDto>> FetchAsync()
        {
            return Client.BaseFetchPageAsync(Filter, Page, PageSize, default(CancellationToken));
        }
    }
    /// <summary>
    /// Synchronous single-item fetch through BaseFetchItem.
    /// </summary>
    private sealed class ItemRequest
    {
        public DataApiClient Client;
        public string ItemId;
        internal ShardInfo Execute()
        {
            return Client.BaseFetchItem(ItemId);
        }
    }
    /// <summary>
    /// Synchronous counterpart of PagedFetchRequest, with the same filter, page and pageSize
    /// fields.
    /// </summary>
    private sealed class CollectionRequest
    {
        public DataApiClient Client;
        public string Filter;
        public int? Page;
        public int? PageSize;
        internal ICollection<SiteRightDto> Execute()
        {
            return Client.BaseFetchPage(Filter, Page, PageSize);
        }
    }
    /// <summary>
    /// Asynchronous update of an item's SiteRightDto collection; Overwrite is passed through as
    /// given, including null, and the call cannot be cancelled.
    /// </summary>
    private sealed class UpdateItemsRequest
    {
        public DataApiClient Client;
        public string ItemId;
        public IEnumerable<SiteRightDto> Items;
        public bool? Overwrite;
        internal Task<ICollection<SiteRightDto>> ExecuteAsync()
        {
            return Client.BaseUpdateItemsAsync(ItemId, Items, Overwrite, default(CancellationToken));
        }
    }
    /// <summary>
    /// Asynchronous single-item fetch with no cancellation.
    /// </summary>
    private sealed class ItemFetchRequest
    {
        public DataApiClient Client;
        public string ItemId;
        internal Task<ShardInfo> ExecuteAsync()
        {
            return Client.BaseFetchItemAsync(ItemId, default(CancellationToken));
        }
    }
    /// <summary>
    /// Synchronous counterpart of UpdateItemsRequest.
    /// </summary>
    private sealed class UpdateItemsBatchRequest
    {
        public DataApiClient Client;
        public string ItemId;
        public IEnumerable<SiteRightDto> Items;
        public bool? Overwrite;
        internal ICollection<SiteRightDto> Execute()
        {
            return Client.BaseUpdateItems(ItemId, Items, Overwrite);
        }
    }
}
