/*
 * Describes one uploaded file fragment as a data contract: raw file bytes, string-serialized
 * geometry selection and bounding volume, room and polygon counts, and a main-file flag, plus an
 * optional gross count, payload GUID and drawing. Each property only reads or writes its private
 * field, so no validation, defaulting or copying happens here, and whatever a caller sets is what
 * gets serialized.
 */
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    [DataContract]
    public class FragmentInfo
    {
        private string _fileID;
        /// <summary>
        /// The getter and setter pass the same array reference, so a caller that edits the returned
        /// array changes this fragment's data; as a data member the bytes travel as base64 text.
        /// </summary>
        private byte[] _fileData;
        private string _geometrySelection;
        private string _boundingVolume;
        private int _roomCount;
        private int _polygonCount;
        private bool _isMainFile;
        private int _grossPolygonCount;
        private string _payloadGuid;
        private DrawingInfo _drawing;

        [DataMember]
        public string FileID
        {
            get { return _fileID; }
            set { _fileID = value; }
        }

        [DataMember]
        public byte[] FileData
        {
            get { return _fileData; }
            set { _fileData = value; }
        }

        /// <summary>
        /// Serialized Geometry Selection object that holds Geometry Selection information for this fragment
        /// </summary>
        [DataMember]
        public string GeometrySelection
        {
            get { return _geometrySelection; }
            set { _geometrySelection = value; }
        }

        /// <summary>
        /// Serialized Bounding volume for this fragment
        /// </summary>
        [DataMember]
        public string BoundingVolume
        {
            get { return _boundingVolume; }
            set { _boundingVolume = value; }
        }

        [DataMember]
        public int RoomCount
        {
            get { return _roomCount; }
            set { _roomCount = value; }
        }

        [DataMember]
        public int PolygonCount
        {
            get { return _polygonCount; }
            set { _polygonCount = value; }
        }

        [DataMember]
        public bool IsMainFile
        {
            get { return _isMainFile; }
            set { _isMainFile = value; }
        }

        /// <summary>
        /// IsRequired = false lets incoming messages leave this member out; it then keeps int's
        /// default of 0, and the two optional members below keep null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int GrossPolygonCount
        {
            get { return _grossPolygonCount; }
            set { _grossPolygonCount = value; }
        }

        [DataMember(IsRequired = false)]
        public string PayloadGuid
        {
            get { return _payloadGuid; }
            set { _payloadGuid = value; }
        }

        [DataMember(IsRequired = false)]
        public DrawingInfo Drawing
        {
            get { return _drawing; }
            set { _drawing = value; }
        }
    }
}
