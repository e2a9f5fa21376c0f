using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IApiClient
{
    ICollection<ServiceDescriptor> GetAll(bool? includeAll);
    Task<ICollection<ServiceDescriptor>> GetAllAsync(bool? includeAll, CancellationToken cancellationToken);
    ServiceDescriptor Create(ServiceDescriptor body);
    Task<ServiceDescriptor> CreateAsync(ServiceDescriptor body, CancellationToken cancellationToken);
    ServiceDescriptor GetById(string id);
    Task<ServiceDescriptor> GetByIdAsync(string id, CancellationToken cancellationToken);
    ServiceDescriptor Update(string id, ServiceDescriptor body);
    Task<ServiceDescriptor> UpdateAsync(string id, ServiceDescriptor body, CancellationToken cancellationToken);
    void Delete(string id);
    Task DeleteAsync(string id, CancellationToken cancellationToken);
    ServiceDescriptor GetCurrent();
    Task<ServiceDescriptor> GetCurrentAsync(CancellationToken cancellationToken);
}

[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IFileApiClient
{
    ICollection<FileItem> GetFiles(string id);
    Task<ICollection<FileItem>> GetFilesAsync(string id, CancellationToken cancellationToken);
    ICollection<FileItem> UpdateFiles(string id, IEnumerable<FileItem> body, bool? overwrite);
    Task<ICollection<FileItem>> UpdateFilesAsync(string id, IEnumerable<FileItem> body, bool? overwrite, CancellationToken cancellationToken);
    ServiceDescriptor GetFile(string id);
    Task<ServiceDescriptor> GetFileAsync(string id, CancellationToken cancellationToken);
}

[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal interface IUpdateApiClient
{
    UpdateRequest Update(UpdateRequest body);
    Task<UpdateRequest> UpdateAsync(UpdateRequest body, CancellationToken cancellationToken);
}
