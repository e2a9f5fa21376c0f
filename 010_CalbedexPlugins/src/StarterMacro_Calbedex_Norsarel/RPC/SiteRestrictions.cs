/*
 * Reports a site's limits and current usage: maximum and used building polygons, maximum and used
 * drawings, and flags for elements, surroundings and level uploads. The class only stores these
 * values and applies no rule between them, so comparing a used count with its maximum is left to
 * the code that reads them. Every member is a serialized property over a private field.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    [DataContract]
    public class SiteRestrictions
    {
        /// <summary>
        /// Each Max field pairs with a Used field for the same quantity, polygons or drawings; no
        /// setter checks one against the other.
        /// </summary>
        private int _maxBuildingPolygons;
        private int _usedBuildingPolygons;
        private int _maxDrawings;
        private int _usedDrawings;
        private bool _hasElements;
        private bool _surroundings;
        private bool _levelsAllowed;


        [DataMember]
        public int MaxBuildingPolygons
        {
            get { return _maxBuildingPolygons; }
            set { _maxBuildingPolygons = value; }
        }

        [DataMember]
        public int UsedBuildingPolygons
        {
            get { return _usedBuildingPolygons; }
            set { _usedBuildingPolygons = value; }
        }

        [DataMember]
        public int MaxDrawings
        {
            get { return _maxDrawings; }
            set { _maxDrawings = value; }
        }

        [DataMember]
        public int UsedDrawings
        {
            get { return _usedDrawings; }
            set { _usedDrawings = value; }
        }

        [DataMember]
        public bool HasElements
        {
            get { return _hasElements; }
            set { _hasElements = value; }
        }

        /// <summary>
        /// If surroundings has not been filled in, return false
        /// Will not visualize as containing surroundings
        /// </summary>
        [DataMember]
        public bool Surroundings
        {
            get { return _surroundings; }
            set { _surroundings = value; }
        }

        /// <summary>
        /// Levels are allowed to be uploaded from plugin
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool LevelsAllowed
        {
            // Because LevelsAllowed is optional, a response without it deserializes as false,
            // which reads the same as levels not being allowed.
            get { return _levelsAllowed; }
            set { _levelsAllowed = value; }
        }
    }
}
