/*
 * Describes one drawing: identifiers tying it to a level, a name and number, discipline labels, a
 * drawing type, an optional scale and elevation, and a placement given by an origin point and two
 * direction vectors of type DrawingInfoVec3. Every property passes straight through to a private
 * field, so nothing here checks that the vectors are set, non-zero or perpendicular. FragmentInfo
 * carries one of these in its Drawing property.
 */
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class DrawingInfo
    {
        private string externalID;
        /// <summary>
        /// Holds the external ID string of a level, and nothing here checks that it matches any
        /// LevelInfo.ExternalID.
        /// </summary>
        private string levelExternalID;
        private string name;
        private string drawingNumber;
        private bool mapped;
        /// <summary>
        /// Nullable, so null means no elevation was given, which is different from an elevation of
        /// 0.0.
        /// </summary>
        private double? originalElevation;
        /// <summary>
        /// Origin, UVec and VVec hold references that start null and are shared rather than copied
        /// when assigned, so changing X, Y or Z through one holder changes it for every holder of
        /// the same instance.
        /// </summary>
        private DrawingInfoVec3 origin;
        private DrawingInfoVec3 uVec;
        private DrawingInfoVec3 vVec;
        private string discipline;
        private string subDiscipline;
        /// <summary>
        /// Holds the enum's default value, 0, until it is set.
        /// </summary>
        private DrawingTypeEnum type;
        private double? scale;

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

        public string LevelExternalID
        {
            get
            {
                return this.levelExternalID;
            }
            set
            {
                this.levelExternalID = value;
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

        public string DrawingNumber
        {
            get
            {
                return this.drawingNumber;
            }
            set
            {
                this.drawingNumber = value;
            }
        }

        public bool Mapped
        {
            get
            {
                return this.mapped;
            }
            set
            {
                this.mapped = value;
            }
        }

        public double? OriginalElevation
        {
            get
            {
                return this.originalElevation;
            }
            set
            {
                this.originalElevation = value;
            }
        }

        public DrawingInfoVec3 Origin
        {
            get
            {
                return this.origin;
            }
            set
            {
                this.origin = value;
            }
        }

        public DrawingInfoVec3 UVec
        {
            get
            {
                return this.uVec;
            }
            set
            {
                this.uVec = value;
            }
        }

        public DrawingInfoVec3 VVec
        {
            get
            {
                return this.vVec;
            }
            set
            {
                this.vVec = value;
            }
        }

        public string Discipline
        {
            get
            {
                return this.discipline;
            }
            set
            {
                this.discipline = value;
            }
        }

        public string SubDiscipline
        {
            get
            {
                return this.subDiscipline;
            }
            set
            {
                this.subDiscipline = value;
            }
        }

        public DrawingTypeEnum Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// Scale is optional for serialization and nullable, so a missing value reads as null
        /// rather than 0.
        /// </summary>
        [DataMember(IsRequired = false)]
        public double? Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }
    }
}
