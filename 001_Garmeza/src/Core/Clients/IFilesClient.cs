using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

[GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IFilesClient {
    ICollection<FileJsonModel> GetFiles(string id, int? skip, int? take);

    Task<ICollection<FileJsonModel>> GetFilesAsync(string id, int? skip, int? take, CancellationToken cancellationToken);

    ICollection<FileJsonModel> SaveFiles(string id, IEnumerable<FileJsonModel> files, bool? flag);

    Task<ICollection<FileJsonModel>> SaveFilesAsync(string id, IEnumerable<FileJsonModel> files, bool? flag, CancellationToken cancellationToken);

    ShardInfo GetFile(string id);

    Task<ShardInfo> GetFileAsync(string id, CancellationToken cancellationToken);
}
