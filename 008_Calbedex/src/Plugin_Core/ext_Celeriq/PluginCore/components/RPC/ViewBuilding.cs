/*
 * Describes a building for display. It holds two integer identifiers, a name, a cache path string
 * and an optional tag, all stored as given. ViewBuildingModel carries a BuildingID of the same
 * type, so a model can be matched to a building by equal values. Nothing here enforces that match.
 */
namespace PluginCore.RPC
{
    public class ViewBuilding
    {
     
        private int _BuildingID;
      
        private int _BaseID;
   
        private string _Name;
 
        /// <summary>
        /// Stored as text only; nothing checks that the path exists or is well formed.
        /// </summary>
        private string _CachePath;

        private string _Tag;
  
        public int BuildingID
        {
            get
            {
                return this._BuildingID;
            }
            set
            {
                this._BuildingID = value;
            }
        }

        public int BaseID
        {
            get
            {
                return this._BaseID;
            }
            set
            {
                this._BaseID = value;
            }
        }

        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        public string CachePath
        {
            get
            {
                return this._CachePath;
            }
            set
            {
                this._CachePath = value;
            }
        }

        /// <summary>
        /// Optional when read by a serializer that honours data-member attributes; if it is absent,
        /// it stays null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string Tag
        {
            get
            {
                return this._Tag;
            }
            set
            {
                this._Tag = value;
            }
        }
    }
}
