/*
 * Comment data holders: a clipping plane as two vectors, a string key-value pair, and an image
 * with its bytes, file name, store id and metadata.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Comments.Models
{
    internal class ClippingPlane
    {
        public Vector32 Location;
        public Vector32 Direction;
    }

    internal class KeyValueShared
    {
        public string Key;
        public string Value;
    }

    internal class LocationImage
    {
        public List<KeyValueShared> Metadata;
        public byte[] Data;
        public string FileName;
        public string BinaryStoreGuid;
    }
}
