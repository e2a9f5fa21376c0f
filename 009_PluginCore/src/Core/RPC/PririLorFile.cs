/*
 * Holds the data for one file in an upload exchange: its name, identifiers, target folder,
 * version, whether it is a model file, its asset type, property values, status choices and a path.
 * It has no behaviour: every member is an auto-property that callers set and read.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorFile
    {

        public String Name { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public String ExistingBoxName { get; set; }
        public String ExternalID { get; set; }
        /// <summary>
        /// These IDs are nullable, so a file with no master, area file or folder link holds null
        /// rather than zero.
        /// </summary>
        public long? MasterID { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public long? AreaFileID { get; set; }
        public long? FolderID { get; set; }
        public String Version { get; set; }
        public bool ModelFile { get; set; }

        public String AssetTypeName { get; set; }

        public List<PririLorProperty> Properties { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool StatusCodeRequired { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public List<KeyValueRPC_IDString> SelectableStatusKeyValues { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public long? SelectedStatusID { get; set; }

        public String Path { get; set; }

    }
}
