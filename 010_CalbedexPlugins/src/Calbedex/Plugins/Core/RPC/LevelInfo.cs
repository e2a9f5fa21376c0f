using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    [DataContract]
    public class LevelInfo
    {
        private string _externalId;
        private string _name;
        private double _elevation;
        private bool _has3D;
        private string _defaultDrawingExternalID;
        private LevelUserTypeEnum _userType;

        /// <summary>
        /// Level external ID
        /// </summary>
        [DataMember]
        public string ExternalID
        {
            get { return _externalId; }
            set { _externalId = value; }
        }

        /// <summary>
        /// Level name
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Level Elevation
        /// </summary>
        [DataMember]
        public double Elevation
        {
            get { return _elevation; }
            set { _elevation = value; }
        }

        /// <summary>
        /// Does this level have 3D?
        /// </summary>
        [DataMember]
        public bool Has3D
        {
            get { return _has3D; }
            set { _has3D = value; }
        }

        /// <summary>
        /// If this level has 3D, fill with default drawing external ID
        /// </summary>
        [DataMember(IsRequired = false)]
        public string DefaultDrawingExternalID
        {
            get { return _defaultDrawingExternalID; }
            set { _defaultDrawingExternalID = value; }
        }

        /// <summary>
        /// Indicates the level type based on the uploader type
        /// </summary>
        [DataMember(IsRequired = false)]
        public LevelUserTypeEnum UserType
        {
            get { return _userType; }
            set { _userType = value; }
        }
    }
}
