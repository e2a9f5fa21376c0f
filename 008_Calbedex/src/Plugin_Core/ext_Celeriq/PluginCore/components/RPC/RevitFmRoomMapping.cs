/*
 * Links a name used for matching to a Revit parameter name. Both strings are stored as given;
 * nothing checks that they are non-empty or that the parameter exists.
 */
namespace PluginCore.RPC
{
    public class RevitFmRoomMapping
    {
   
        private string _CalbedexFmMatchName;

      
        private string _RevitParameterName;
       
        public string CalbedexFmMatchName
        {
            get
            {
                return this._CalbedexFmMatchName;
            }
            set
            {
                this._CalbedexFmMatchName = value;
            }
        }
      
        public string RevitParameterName
        {
            get
            {
                return this._RevitParameterName;
            }
            set
            {
                this._RevitParameterName = value;
            }
        }
    }
}
