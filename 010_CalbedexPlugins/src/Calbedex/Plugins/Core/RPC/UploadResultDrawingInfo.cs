/*
 * Pairs a drawing's external string ID with an integer ID as one entry of an upload result's
 * drawing list; both members are required.
 */
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    [DataContract]
    public class UploadResultDrawingInfo
    {
        private string _externalId;
        private int _id;

        [DataMember]
        public string ExternalID
        {
            get { return _externalId; }
            set { _externalId = value; }
        }

        [DataMember]
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
