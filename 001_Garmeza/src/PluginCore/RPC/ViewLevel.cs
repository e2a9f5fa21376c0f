/*
 * Holds one level's descriptive values as a mutable object. Each property reads and writes its own
 * private field directly, with no checks, conversions or links between properties, so any
 * combination of values, including nulls, is stored and read back unchanged.
 */
namespace PluginCore.RPC
{
    public class ViewLevel
    {
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string ExternalID
        {
            get
            {
                return externalId;
            }
            set
            {
                externalId = value;
            }
        }

        /// <summary>
        /// Nullable, so a level can have no elevation at all: a new instance holds null here, which
        /// is distinct from an elevation of 0.
        /// </summary>
        public double? Elevation
        {
            get
            {
                return elevation;
            }
            set
            {
                elevation = value;
            }
        }

        public string DefaultDrawingName
        {
            get
            {
                return defaultDrawingName;
            }
            set
            {
                defaultDrawingName = value;
            }
        }

        public string DefaultDrawingExternalID
        {
            get
            {
                return defaultDrawingExternalId;
            }
            set
            {
                defaultDrawingExternalId = value;
            }
        }

        /// <summary>
        /// Not nullable, so until it is set this holds default(LevelUserTypeEnum), the value 0,
        /// whether or not a named member has that value.
        /// </summary>
        public LevelUserTypeEnum UserType
        {
            get
            {
                return userType;
            }
            set
            {
                userType = value;
            }
        }

        private string name;

        private string externalId;

        private double? elevation;

        private string defaultDrawingName;

        private string defaultDrawingExternalId;

        private LevelUserTypeEnum userType;
    }

}
