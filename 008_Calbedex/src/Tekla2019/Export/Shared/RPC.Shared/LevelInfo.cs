/*
 * Level record with external id, name, elevation and a 3D flag. The default drawing id and user
 * type carry DataMember attributes marked not required.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class LevelInfo
    {
        public string ExternalID { get; set; }
        public string Name { get; set; }
        public double Elevation { get; set; }
        public bool Has3D { get; set; }
        [DataMember(IsRequired = false)]
        public string DefaultDrawingExternalID { get; set; }
        [DataMember(IsRequired = false)]
        public LevelUserTypeEnum UserType { get; set; }
    }
}
