/*
 * Context sent with a request: the authentication string, FM module, client software name, version
 * and language, URL and customer id. It also carries optional impersonation, view, help desk,
 * platform and method-name details, all of which are marked DataMember with IsRequired false.
 */
namespace Calbedex.Plugins.Core.RPC
{
    using System.Runtime.Serialization;

    public class RequestInfo
    {
        public string Authentication;
        public CalbedexFmModuleEnum Module;
        public string ClientSoftwareName;
        public string ClientSoftwareVersion;
        [DataMember(IsRequired = false)] public bool EnabledImpersonatorChanges;
        [DataMember(IsRequired = false)] public int ViewID;
        public string ClientLanguageCode;
        [DataMember(IsRequired = false)] public string HelpDeskSessionId;
        [DataMember(IsRequired = false)] public string HelpDeskEmail;
        [DataMember(IsRequired = false)] public string ClientSoftwareDisplayVersion;
        [DataMember(IsRequired = false)] public string MobilePlatform;
        /// <summary>
        /// Holds the client version as a list of numbers, next to the version strings above.
        /// </summary>
        [DataMember(IsRequired = false)] public VersionParser ClientVersion;
        [DataMember(IsRequired = false)] public bool ClientIsFmApp;
        [DataMember(IsRequired = false)] public bool ClientIsHelpDeskApp;
        public string Url;
        public string CustomerId;
        [DataMember(IsRequired = false)] public string FullRequestMethodName;
        [DataMember(IsRequired = false)] public string ShortRequestMethodName;
    }
}
