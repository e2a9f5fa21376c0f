// Stand-in for the Tekla Structures Open API (Tekla.Structures.Datatype), not Tekla's code.
namespace Tekla.Structures.Datatype
{
    /// <summary>A length, with the unit the host shows lengths in.</summary>
    public struct Distance
    {
        public enum UnitType
        {
            Millimeter = 0,
            Centimeter = 1,
            Meter = 2,
            Inch = 3,
            Foot = 4
        }

        /// <summary>The unit the host shows lengths in (millimetres unless set).</summary>
        public static UnitType CurrentUnitType { get; set; }
    }
}
