using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

[GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IResourceClient {
    ICollection<ShardInfo> GetResources(bool? flag);

    Task<ICollection<ShardInfo>> GetResourcesAsync(bool? flag, CancellationToken cancellationToken);

    ShardInfo CreateResource(ShardInfo resource);

    Task<ShardInfo> CreateResourceAsync(ShardInfo resource, CancellationToken cancellationToken);

    ShardInfo GetResource(string id);

    Task<ShardInfo> GetResourceAsync(string id, CancellationToken cancellationToken);

    ShardInfo UpdateResource(string id, ShardInfo resource);

    Task<ShardInfo> UpdateResourceAsync(string id, ShardInfo resource, CancellationToken cancellationToken);

    void DeleteResource(string id);

    Task DeleteResourceAsync(string id, CancellationToken cancellationToken);

    ShardInfo GetDefaultResource();

    Task<ShardInfo> GetDefaultResourceAsync(CancellationToken cancellationToken);
}
