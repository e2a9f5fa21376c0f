/*
 * Describes one level by external ID, name and elevation, with a flag for 3D content. It can also
 * carry the external ID of a default drawing and a user type enum. All members are plain stored
 * values with no checks.
 */
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class LevelInfo
    {
        private string externalID;
        private string name;
        /// <summary>
        /// Not nullable, unlike DrawingInfo.OriginalElevation, so an unset elevation reads as 0.0.
        /// </summary>
        private double elevation;
        private bool has3D;
        private string defaultDrawingExternalID;
        private LevelUserTypeEnum userType;

        public string ExternalID
        {
            get
            {
                return this.externalID;
            }
            set
            {
                this.externalID = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public double Elevation
        {
            get
            {
                return this.elevation;
            }
            set
            {
                this.elevation = value;
            }
        }

        public bool Has3D
        {
            get
            {
                return this.has3D;
            }
            set
            {
                this.has3D = value;
            }
        }

        /// <summary>
        /// Optional for serialization, and null when absent. Nothing here checks this string
        /// against any DrawingInfo.ExternalID.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string DefaultDrawingExternalID
        {
            get
            {
                return this.defaultDrawingExternalID;
            }
            set
            {
                this.defaultDrawingExternalID = value;
            }
        }

        /// <summary>
        /// Optional, and when absent it keeps the enum's default value, 0.
        /// </summary>
        [DataMember(IsRequired = false)]
        public LevelUserTypeEnum UserType
        {
            get
            {
                return this.userType;
            }
            set
            {
                this.userType = value;
            }
        }
    }
}
