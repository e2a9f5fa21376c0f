namespace Calbedex.Plugins.Core.RPC
{
    using Calbedex.Plugins.Core.RPC.Models;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class PostLocationImage
    {
        /// <summary>
        /// Gets or Sets Metadata
        /// </summary>
        public List<KeyValueShared> Metadata { get; set; }

        /// <summary>
        /// Gets or Sets Data
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        public LocationImageTypeEnum Type { get; set; }

        /// <summary>
        /// Gets or Sets FileName
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or Sets BinaryStoreGuid
        /// </summary>
        [DataMember(IsRequired = false)]
        public string BinaryStoreGuid { get; set; }
    }
}
