/*
 * Routing client service with a looked-up namespace key and two public module name constants; it
 * defines no calls of its own.
 */
#pragma warning disable CS1591

namespace TalbeZa.SharedClientServices
{
    public class WebViewSharedRoutingClientService : ServiceClientBase
    {
        public const string BOXSYNC_MODULE = "boxsync";

        public const string PLUGINS_MODULE = "plugins";

        public override string ClientServiceNamespace
        {
            get
            {
                return StringTable.GetString(659994199);
            }
        }

    }
}
#pragma warning restore CS1591
