/*
 * Describes the limits of a site as paired maximum and used counts for building polygons and
 * drawings, plus three flags. Each value is a plain field that is stored exactly as set. Nothing
 * here compares a Used count with its Max or derives one from another. For example, Max 5 and Used
 * 7 are accepted together.
 */
namespace PluginCore.RPC
{
    public class SiteRestrictions
    {
       
        /// <summary>
        /// Ints default to 0, so an instance whose counts were never set reports a maximum of zero.
        /// </summary>
        private int _MaxBuildingPolygons;
      
        private int _UsedBuildingPolygons;
     
        private int _MaxDrawings;

        private int _UsedDrawings;
 
        /// <summary>
        /// The three flags below default to false and do not depend on the counts.
        /// </summary>
        private bool _HasElements;

        private bool _Surroundings;

        private bool _LevelsAllowed;
     
        public int MaxBuildingPolygons
        {
            get
            {
                return this._MaxBuildingPolygons;
            }
            set
            {
                this._MaxBuildingPolygons = value;
            }
        }
     
        public int UsedBuildingPolygons
        {
            get
            {
                return this._UsedBuildingPolygons;
            }
            set
            {
                this._UsedBuildingPolygons = value;
            }
        }
      
        public int MaxDrawings
        {
            get
            {
                return this._MaxDrawings;
            }
            set
            {
                this._MaxDrawings = value;
            }
        }
      
        public int UsedDrawings
        {
            get
            {
                return this._UsedDrawings;
            }
            set
            {
                this._UsedDrawings = value;
            }
        }
      
        public bool HasElements
        {
            get
            {
                return this._HasElements;
            }
            set
            {
                this._HasElements = value;
            }
        }
      
        public bool Surroundings
        {
            get
            {
                return this._Surroundings;
            }
            set
            {
                this._Surroundings = value;
            }
        }
       
        /// <summary>
        /// Optional when read by a serializer that honours data-member attributes; if it is left
        /// unset, it reads false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public bool LevelsAllowed
        {
            get
            {
                return this._LevelsAllowed;
            }
            set
            {
                this._LevelsAllowed = value;
            }
        }
    }
}
