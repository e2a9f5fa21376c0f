/*
 * A folder entry with its RPC_ID, name and path segments, registered under the API class name
 * BoxFolder.
 */
#nullable disable
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Build.Models;

[ApiClassType(Name = "BoxFolder")]
public class BoxFolder
{
    public RPC_ID FolderId { get; set; }

    public string FolderName { get; set; }

    public string[] Path { get; set; }
}
