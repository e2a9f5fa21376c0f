/*
 * Describes a building level by external ID, name and elevation, with a flag for whether it has 3D
 * content.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class LevelInfo
    {
        public string ExternalID { get; set; }

        public string Name { get; set; }

        public double Elevation { get; set; }

        public bool Has3D { get; set; }

        /// <summary>
        /// May be left out of a serialized message, and then it stays null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string DefaultDrawingExternalID { get; set; }

        /// <summary>
        /// When left out, this takes the enum's default value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public LevelUserTypeEnum UserType { get; set; }
    }
}
