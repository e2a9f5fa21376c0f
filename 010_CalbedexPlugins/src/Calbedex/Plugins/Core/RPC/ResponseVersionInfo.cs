/*
 * Version check reply: a validity flag, a newer-version flag and free-text extra information, held
 * as three auto-properties.
 */
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    [DataContract]
    public class ResponseVersionInfo
    {
        [DataMember]
        public bool VersionValid { get; set; }

        [DataMember]
        public bool NewVersionAvailable { get; set; }

        [DataMember]
        public string ExtraInformation { get; set; }
    }
}
