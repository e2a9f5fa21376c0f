/*
 * One exported file fragment: its id and bytes, geometry selection and bounding volume strings,
 * room and polygon counts, and a flag marking the main file.
 */
using System.Runtime.Serialization;
using Calbedex.Plugins.Core.RPC;

namespace PluginCore.RPC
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
        /// These last three members are marked not required; if never set, GrossPolygonCount is 0
        /// and the other two are null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int GrossPolygonCount { get; set; }
        [DataMember(IsRequired = false)]
        public string PayloadGuid { get; set; }
        [DataMember(IsRequired = false)]
        public DrawingInfo Drawing { get; set; }
    }
}
