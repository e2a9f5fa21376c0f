/*
 * Carries the result of a version check as two flags and a free-text note. The flags are
 * independent and both default to false, so an instance can report a valid version and an
 * available update at once, or neither.
 */
namespace PluginCore.RPC
{
    public class ResponseVersionInfo
    {
    
        /// <summary>
        /// False by default, so a response that never sets it reads as an invalid version.
        /// </summary>
        private bool _VersionValid;

  
        private bool _NewVersionAvailable;

      
        private string _ExtraInformation;
       
        public bool VersionValid
        {
            get
            {
                return this._VersionValid;
            }
            set
            {
                this._VersionValid = value;
            }
        }
    
        public bool NewVersionAvailable
        {
            get
            {
                return this._NewVersionAvailable;
            }
            set
            {
                this._NewVersionAvailable = value;
            }
        }
      
        public string ExtraInformation
        {
            get
            {
                return this._ExtraInformation;
            }
            set
            {
                this._ExtraInformation = value;
            }
        }
    }
}
