/*
 * Declares a client service named after its class, plus two constant module names, boxsync and
 * plugins.
 */
using PluginCore.Shared.Services;

namespace TalbeZa.SharedClientServices
{
    public class WebViewSharedRoutingClientService : BaseClientService
    {
        public const string BOXSYNC_MODULE = "boxsync";
        public const string PLUGINS_MODULE = "plugins";
        public override string ClientServiceNamespace => nameof(WebViewSharedRoutingClientService);
    }
}
