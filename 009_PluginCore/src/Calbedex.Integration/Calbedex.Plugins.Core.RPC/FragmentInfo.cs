/*
 * Describes one file fragment: its raw bytes, geometry selection and bounding volume text, room
 * and polygon counts, and a flag for the main file.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class FragmentInfo
    {
        public string FileID { get; set; }

        public byte[] FileData { get; set; }

        public string GeometrySelection { get; set; }

        public string BoundingVolume { get; set; }

        public int RoomCount { get; set; }

        public int PolygonCount { get; set; }

        public bool IsMainFile { get; set; }

        /// <summary>
        /// These three members may be left out of a serialized message; then the count reads as 0
        /// and the string and drawing stay null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public int GrossPolygonCount { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string PayloadGuid { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public DrawingInfo Drawing { get; set; }

    }
}
