namespace TalbeZa.SharedClientServices
{
    /// <summary>
    /// The SharedRoutingClientService class is used within host applications and JavaScript for bounce routing.
    /// The reoute key is equal to ClientServiceNamespace in this class.
    /// </summary>
    public class WebViewSharedRoutingClientService : uq
    {
        /// <summary>
        /// Const for module name of Box Sync Module
        /// </summary>
        public const string BOXSYNC_MODULE = "boxsync";

        /// <summary>
        /// Const for module name of Plugins Module
        /// </summary>
        public const string PLUGINS_MODULE = "plugins";

        /// <summary>
        /// The ClientServiceNamespace.
        /// Namespace is equal to the route key.
        /// </summary>
        public override string ClientServiceNamespace { get { return "WebViewSharedRoutingClientService"; } }
    }
}
