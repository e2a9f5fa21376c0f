/*
 * Describes one box folder: its id, its name, an optional parent id, a write-permission flag, and
 * the ids of the metadata required for drawings and for models.
 */
using System.Collections.Generic;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class BoxFolder
    {
        public RPC_ID Id { get; set; }
        public string Name { get; set; }
        public RPC_ID? ParentId { get; set; }
        public bool HasWritePermission { get; set; }
        public List<RPC_ID> RequiredDrawingMetadata { get; set; }
        public List<RPC_ID> RequiredModelMetadata { get; set; }
    }
}
