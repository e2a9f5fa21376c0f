/*
 * Carries a location snapshot image as raw bytes, plus its type, file name, binary store GUID and
 * string key-value metadata.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Comments.Models
{
    public class PostLocationImage
    {
        public List<KeyValueStringString> Metadata { get; set; }
        public byte[] Data { get; set; }
        public Calbedex.Plugins.Core.RPC.LocationImageTypeEnum Type { get; set; }
        public string FileName { get; set; }
        public string BinaryStoreGuid { get; set; }
    }
}
