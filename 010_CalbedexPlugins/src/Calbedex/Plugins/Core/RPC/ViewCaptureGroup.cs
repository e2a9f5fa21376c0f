using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Capture Group
    /// </summary>
    [DataContract]
    public class ViewCaptureGroup
    {
        /// <summary>
        /// Id of captureGroup
        /// </summary>
        [DataMember] 
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
              
        /// <summary>
        /// Name of Group
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
              
        private int _id;
        private string _name;
    }
}
