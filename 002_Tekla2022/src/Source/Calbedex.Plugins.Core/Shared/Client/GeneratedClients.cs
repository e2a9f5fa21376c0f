using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

[GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IStorageClient
{
    ICollection<IdPayload> ListItems(string key, int? skip, int? take);
    Task<ICollection<IdPayload>> ListItemsAsync(string key, int? skip, int? take, CancellationToken cancellationToken);
    ICollection<IdPayload> SaveItems(string key, IEnumerable<IdPayload> items, bool? overwrite);
    Task<ICollection<IdPayload>> SaveItemsAsync(string key, IEnumerable<IdPayload> items, bool? overwrite, CancellationToken cancellationToken);
    ShardInfo GetItem(string id);
    Task<ShardInfo> GetItemAsync(string id, CancellationToken cancellationToken);
}

[GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IRequestProcessor
{
    RequestDto Process(RequestDto request);
    Task<RequestDto> ProcessAsync(RequestDto request, CancellationToken cancellationToken);
}

[GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IItemClient
{
    ICollection<ShardInfo> ListItems(bool? includeAll);
    Task<ICollection<ShardInfo>> ListItemsAsync(bool? includeAll, CancellationToken cancellationToken);
    ShardInfo CreateItem(ShardInfo item);
    Task<ShardInfo> CreateItemAsync(ShardInfo item, CancellationToken cancellationToken);
    ShardInfo GetItem(string id);
    Task<ShardInfo> GetItemAsync(string id, CancellationToken cancellationToken);
    ShardInfo UpdateItem(string id, ShardInfo item);
    Task<ShardInfo> UpdateItemAsync(string id, ShardInfo item, CancellationToken cancellationToken);
    void DeleteItem(string id);
    Task DeleteItemAsync(string id, CancellationToken cancellationToken);
    ShardInfo NewItem();
    Task<ShardInfo> NewItemAsync(CancellationToken cancellationToken);
}
