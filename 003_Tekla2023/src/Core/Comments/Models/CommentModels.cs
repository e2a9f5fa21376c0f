/*
 * Comment location parts: a clipping plane given by location and direction vectors, a string
 * key-value pair, and an image with bytes, file name, metadata pairs and a store id.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Comments.Models
{
    internal class ClippingPlane
    {
        public Vector3D Location;
        public Vector3D Direction;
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
