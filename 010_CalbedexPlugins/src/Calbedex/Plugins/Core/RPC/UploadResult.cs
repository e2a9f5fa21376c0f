/*
 * Reply to an upload, holding the building model base ID, the building model ID and a list of
 * per-drawing results that pair each external ID with an assigned ID.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    [DataContract]
    public class UploadResult
    {
        private int _buildingModelBaseID;
        private int _buildingModelID;
        private List<UploadResultDrawingInfo> _drawings;

        [DataMember]
        public int BuildingModelBaseID
        {
            get { return _buildingModelBaseID; }
            set { _buildingModelBaseID = value; }
        }

        [DataMember]
        public int BuildingModelID
        {
            get { return _buildingModelID; }
            set { _buildingModelID = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so a null or shared list passes through
        /// unchanged.
        /// </summary>
        [DataMember]
        public List<UploadResultDrawingInfo> Drawings
        {
            get { return _drawings; }
            set { _drawings = value; }
        }
    }
}
