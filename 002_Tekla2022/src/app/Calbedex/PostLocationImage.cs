/*
 * Carries an image upload: its raw bytes, file name, type enum and a list of string key/value
 * metadata.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class PostLocationImage
    {
        public List<KeyValueShared> Metadata { get; set; }
        public Byte[] Data { get; set; }
        public LocationImageTypeEnum Type { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// Marked not required, so it stays null when no value is supplied.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string BinaryStoreGuid { get; set; }
    }
}
