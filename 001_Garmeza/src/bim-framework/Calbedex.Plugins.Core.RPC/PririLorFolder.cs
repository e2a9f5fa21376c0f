using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// PririLor folder/branch including information which are required for upload setups in Calbedex Box
    /// </summary>
    public class PririLorFolder
    {
        public EntityId ID { get; set; }
        public string Name { get; set; }
        public EntityId? ParentID { get; set; }
        public bool HasWritePermission { get; set; }
        [DataMember(IsRequired = false)]
        public  List<EntityId> RequiredDrawingMetadata { get; set; }
        [DataMember(IsRequired = false)]
        public List<EntityId> RequiredModelMetadata { get; set; }
    }
}
