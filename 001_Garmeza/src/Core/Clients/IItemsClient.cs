using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

[GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IItemsClient {
    ICollection<TenderPayload> GetItems(string id);

    Task<ICollection<TenderPayload>> GetItemsAsync(string id, CancellationToken cancellationToken);

    ICollection<TenderPayload> SaveItems(string id, IEnumerable<TenderPayload> items, bool? flag);

    Task<ICollection<TenderPayload>> SaveItemsAsync(string id, IEnumerable<TenderPayload> items, bool? flag, CancellationToken cancellationToken);

    ShardInfo GetItem(string id);

    Task<ShardInfo> GetItemAsync(string id, CancellationToken cancellationToken);
}
