/*
 * Holds the details that describe one RPC request: credentials, a module value, the client
 * software's name and version strings, a parsed client version, mobile platform, URL, customer id,
 * and two forms of the called method's name. Every property is a plain get/set over its own
 * backing field, with no validation or defaults beyond the language's. Nulls, empty strings and
 * duplicates are stored exactly as given. No member reads or changes another, so callers must fill
 * each field they need themselves.
 */
namespace PluginCore.RPC
{
    public class RequestInfo
    {
    
        private string _Authentication;

     
        private CalbedexFmModuleEnum _Module;

     
        private string _ClientSoftwareName;
     
        private string _ClientSoftwareVersion;
     
        private string _ClientSoftwareDisplayVersion;
     
        private string _MobilePlatform;
     
        /// <summary>
        /// Kept separately from the version strings above and never derived from them, so after
        /// changing ClientSoftwareVersion a caller must update this value too if both are used.
        /// </summary>
        private VersionParser _ClientVersion;
     
        private string _Url;
     
        private string _CustomerId;
     
        private string _FullRequestMethodName;
     
        private string _ShortRequestMethodName;
       
 
        public string Authentication
        {
            get
            {
                return this._Authentication;
            }
            set
            {
                this._Authentication = value;
            }
        }
     
        public CalbedexFmModuleEnum Module
        {
            get
            {
                return this._Module;
            }
            set
            {
                this._Module = value;
            }
        }
     
        public string ClientSoftwareName
        {
            get
            {
                return this._ClientSoftwareName;
            }
            set
            {
                this._ClientSoftwareName = value;
            }
        }
     
        public string ClientSoftwareVersion
        {
            get
            {
                return this._ClientSoftwareVersion;
            }
            set
            {
                this._ClientSoftwareVersion = value;
            }
        }
      
        /// <summary>
        /// IsRequired = false lets a serializer that honours data-member attributes accept incoming
        /// data that lacks this member; the property then keeps its default, null for a string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ClientSoftwareDisplayVersion
        {
            get
            {
                return this._ClientSoftwareDisplayVersion;
            }
            set
            {
                this._ClientSoftwareDisplayVersion = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string MobilePlatform
        {
            get
            {
                return this._MobilePlatform;
            }
            set
            {
                this._MobilePlatform = value;
            }
        }
      
        /// <summary>
        /// A VersionParser only holds a list of integers, so this may be null, or hold a null or
        /// empty list, unless the caller fills it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public VersionParser ClientVersion
        {
            get
            {
                return this._ClientVersion;
            }
            set
            {
                this._ClientVersion = value;
            }
        }
    
        public string Url
        {
            get
            {
                return this._Url;
            }
            set
            {
                this._Url = value;
            }
        }
   
        public string CustomerId
        {
            get
            {
                return this._CustomerId;
            }
            set
            {
                this._CustomerId = value;
            }
        }
      
        /// <summary>
        /// The full and short method names are two independent fields; neither is computed from the
        /// other, so setting one leaves the other unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string FullRequestMethodName
        {
            get
            {
                return this._FullRequestMethodName;
            }
            set
            {
                this._FullRequestMethodName = value;
            }
        }
     
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ShortRequestMethodName
        {
            get
            {
                return this._ShortRequestMethodName;
            }
            set
            {
                this._ShortRequestMethodName = value;
            }
        }
    }
}
