/*
 * Pairs an elevation value with an external identifier, both stored as given with no checks. An
 * unset Elevation reads 0.0, the same as a real elevation of zero.
 */
namespace PluginCore.RPC
{
    public class ResponseLevelsElevationMapping
    {

        private double _Elevation;
     
        private string _ExternalID;
      
        public double Elevation
        {
            get
            {
                return this._Elevation;
            }
            set
            {
                this._Elevation = value;
            }
        }
      
        public string ExternalID
        {
            get
            {
                return this._ExternalID;
            }
            set
            {
                this._ExternalID = value;
            }
        }
    }
}
