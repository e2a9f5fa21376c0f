/*
 * A client service under the "routing" namespace that also publishes two module-name string
 * constants for callers.
 */
namespace TalbeZa.SharedClientServices
{
    public class WebViewSharedRoutingClientService : ClientServiceBase
    {
        #region Constants

        public const string BOXSYNC_MODULE = "boxsync";

        public const string PLUGINS_MODULE = "plugins";
        #endregion

        public override string ClientServiceNamespace
            => @"routing";
    }
}
