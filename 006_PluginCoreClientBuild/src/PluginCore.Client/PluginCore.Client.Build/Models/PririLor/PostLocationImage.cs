/*
 * A location image: raw bytes with a file name, image type, key-value metadata and a binary store
 * GUID, used as a comment location's snapshot.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;
using System.Reflection;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class PostLocationImage
    {
        public List<KeyValueStringString> Metadata { get; set; }
        public byte[] Data { get; set; }
        public LocationImageType Type { get; set; }
        public string FileName { get; set; }
        public string BinaryStoreGuid { get; set; }
    }
}
