using System;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    [DataContract]
    public class ViewBuildingModel
    {
        [DataMember]
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// ID of building in the cloud
        /// </summary>
        [DataMember]
        public int BuildingID
        {
            get { return _buildingId; }
            set { _buildingId = value; }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember]
        public string ExternalID
        {
            get { return _externalId; }
            set { _externalId = value; }
        }

        /// <summary>
        /// Indicates if this location is a surroundings model
        /// </summary>
        [DataMember]
        public bool Surroundings
        {
            get { return _surroundings; }
            set { _surroundings = value; }
        }

        /// <summary>
        /// File name of main upload of this location
        /// </summary>
        [DataMember(IsRequired = false)]
        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>
        /// Date that the last main upload was made
        /// </summary>
        [DataMember(IsRequired=false)]
        public DateTime? UploadedDate
        {
            get { return _uploadedDate; }
            set { _uploadedDate = value; }
        }

        /// <summary>
        /// 3D info about main upload of this location,
        /// Holds FragmentID, GeometrySelection, Boundingvolumne
        /// </summary>
        [DataMember]
        public ViewFragment MainUpload
        {
            get { return _mainUpload; }
            set { _mainUpload = value; }
        }

        /// <summary>
        /// Indicates the file type of the main upload for this location
        /// </summary>
        [DataMember(IsRequired = false)]
        public FileTypeEnum FileType
        {
            get { return _fileType; }
            set { _fileType = value; }
        }

        private string _name;
        private string _externalId;
        private bool _surroundings;
        private string _filename;
        private DateTime? _uploadedDate;
        private ViewFragment _mainUpload;
        private int _id;
        private int _buildingId;
        private FileTypeEnum _fileType;
    }
}
