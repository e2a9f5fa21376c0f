/*
 * Carries one image as raw bytes, with its type, file name, a GUID string and string key/value
 * metadata.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class PostLocationImage
    {
        public List<KeyValueStringString> Metadata { get; set; }

        public byte[] Data { get; set; }

        public ImageType Type { get; set; }

        public string FileName { get; set; }

        public string BinaryStoreGuid { get; set; }
    }
}
