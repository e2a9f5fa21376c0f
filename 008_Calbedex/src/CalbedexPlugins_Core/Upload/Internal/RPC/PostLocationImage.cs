/*
 * Packages an image for posting: raw bytes, a file name, an image type, metadata entries and an
 * optional binary store identifier. Each is a plain property over a private field with no checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class PostLocationImage
    {
        private List<KeyValueShared> metadata;
        /// <summary>
        /// The byte array is kept by reference, so changing its contents after assignment changes
        /// what this object holds.
        /// </summary>
        private byte[] data;
        private LocationImageTypeEnum type;
        private string fileName;
        private string binaryStoreGuid;

        /// <summary>
        /// The Metadata
        /// </summary>
        public List<KeyValueShared> Metadata
        {
            get { return this.metadata; }
            set { this.metadata = value; }
        }

        /// <summary>
        /// The Data
        /// </summary>
        public byte[] Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        /// <summary>
        /// The Type
        /// </summary>
        public LocationImageTypeEnum Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// The FileName
        /// </summary>
        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        /// <summary>
        /// The BinaryStoreGuid
        /// </summary>
        [DataMember(IsRequired = false)]
        public string BinaryStoreGuid
        {
            // Marked optional for serialization, so a payload without it leaves the value null.
            get { return this.binaryStoreGuid; }
            set { this.binaryStoreGuid = value; }
        }
    }
}
