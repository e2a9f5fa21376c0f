/*
 * Holds one upload folder as exchanged over RPC: its ID, name, optional parent, write permission,
 * and the drawing and model metadata IDs it requires.
 */
using System.Collections.Generic;


namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorFolder
    {
        public EntityID ID { get; set; }

        public string Name { get; set; }

        public EntityID? ParentID { get; set; }

        public bool HasWritePermission { get; set; }

        /// <summary>
        /// Marked not required, so serialized data may omit this list and it may then be null.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public List<EntityID> RequiredDrawingMetadata { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public List<EntityID> RequiredModelMetadata { get; set; }
    }
}
