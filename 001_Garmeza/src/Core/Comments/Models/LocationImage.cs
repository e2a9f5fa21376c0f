/*
 * Image record with raw bytes, file name, binary store id and a key-value metadata list.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Comments.Models {
    internal class LocationImage {
        public List<KeyValueShared> Metadata;
        public byte[] Data;
        public string FileName;
        public string BinaryStoreGuid;
    }
}
