/*
 * Describes one file fragment: its ID and raw bytes, two string-encoded geometry fields, room and
 * polygon counts and a main-file flag. It can also carry a payload GUID string, a gross polygon
 * count and an attached DrawingInfo. The byte array and the DrawingInfo are stored by reference,
 * so a caller that keeps and edits them changes what this object holds. No count is checked
 * against the data.
 */
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class FragmentInfo
    {
        private string fileID;
        /// <summary>
        /// Stored as given, and both null and empty arrays are accepted.
        /// </summary>
        private byte[] fileData;
        private string geometrySelection;
        private string boundingVolume;
        private int roomCount;
        private int polygonCount;
        /// <summary>
        /// Defaults to false, and nothing here stops more than one fragment in a set from having it
        /// set to true.
        /// </summary>
        private bool isMainFile;
        private int grossPolygonCount;
        private string payloadGuid;
        private DrawingInfo drawing;

        public string FileID
        {
            get
            {
                return this.fileID;
            }
            set
            {
                this.fileID = value;
            }
        }

        public byte[] FileData
        {
            get
            {
                return this.fileData;
            }
            set
            {
                this.fileData = value;
            }
        }

        public string GeometrySelection
        {
            get
            {
                return this.geometrySelection;
            }
            set
            {
                this.geometrySelection = value;
            }
        }

        public string BoundingVolume
        {
            get
            {
                return this.boundingVolume;
            }
            set
            {
                this.boundingVolume = value;
            }
        }

        public int RoomCount
        {
            get
            {
                return this.roomCount;
            }
            set
            {
                this.roomCount = value;
            }
        }

        public int PolygonCount
        {
            get
            {
                return this.polygonCount;
            }
            set
            {
                this.polygonCount = value;
            }
        }
        
        public bool IsMainFile
        {
            get
            {
                return this.isMainFile;
            }
            set
            {
                this.isMainFile = value;
            }
        }

        /// <summary>
        /// Optional for serialization. When absent it stays 0, the same value a real zero count
        /// would show.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int GrossPolygonCount
        {
            get
            {
                return this.grossPolygonCount;
            }
            set
            {
                this.grossPolygonCount = value;
            }
        }

        /// <summary>
        /// Kept as a plain string, so no GUID format is checked.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string PayloadGuid
        {
            get
            {
                return this.payloadGuid;
            }
            set
            {
                this.payloadGuid = value;
            }
        }

        /// <summary>
        /// Optional for serialization, and null when the fragment carries no drawing.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DrawingInfo Drawing
        {
            get
            {
                return this.drawing;
            }
            set
            {
                this.drawing = value;
            }
        }
    }
}
