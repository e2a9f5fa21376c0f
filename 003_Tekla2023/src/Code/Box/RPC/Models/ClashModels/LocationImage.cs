/*
 * An image with metadata pairs, raw bytes, a file name and a binary store GUID.
 */
using System.Collections.Generic;
using System.Windows.Markup;

namespace PluginCore.RPC.Models
{
    public class LocationImage
    {
        public List<KeyValueShared> Metadata;
        public byte[] Data;
        public string FileName;
        public string BinaryStoreGuid;
    }
}
