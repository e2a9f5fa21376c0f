/*
 * Pairs a drawing's external identifier with an integer ID; an unset ID reads 0 and an unset
 * ExternalID reads null.
 */
namespace PluginCore.RPC
{
    public class UploadResultDrawingInfo
    {
      
        private string _ExternalID;
    
        private int _ID;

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
 
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }
    }
}
