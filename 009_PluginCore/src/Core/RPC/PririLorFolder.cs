/*
 * Describes one folder in the upload tree: its ID, name, optional parent and write permission,
 * plus the metadata IDs required for drawings and for models.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorFolder
    {

        public long ID { get; set; }
        public String Name { get; set; }
        /// <summary>
        /// A null ParentID means the folder has no parent.
        /// </summary>
        public long? ParentID { get; set; }
        public bool HasWritePermission { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public List<long> RequiredDrawingMetadata { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public List<long> RequiredModelMetadata { get; set; }
    }
}
