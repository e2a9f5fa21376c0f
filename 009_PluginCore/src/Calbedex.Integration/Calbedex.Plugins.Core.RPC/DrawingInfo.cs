/*
 * Plain data for one drawing and where it sits: an origin and two direction vectors, each stored
 * as raw X/Y/Z doubles with no checks.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DrawingInfo
    {
        public string ExternalID { get; set; }

        public string LevelExternalID { get; set; }

        public string Name { get; set; }

        public string DrawingNumber { get; set; }

        public bool Mapped { get; set; }

        /// <summary>
        /// Nullable, so an unknown elevation stays null and is not read as zero.
        /// </summary>
        public double? OriginalElevation { get; set; }

        public DrawingInfoVec3 Origin { get; set; }

        public DrawingInfoVec3 UVec { get; set; }

        public DrawingInfoVec3 VVec { get; set; }

        public string Discipline { get; set; }

        public string SubDiscipline { get; set; }

        public DrawingTypeEnum Type { get; set; }

        /// <summary>
        /// This member may be left out of a serialized message, and then it stays null.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public double? Scale { get; set; }

    }

    public class DrawingInfoVec3
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
