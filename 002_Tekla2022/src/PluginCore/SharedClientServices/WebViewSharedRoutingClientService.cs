/*
 * Client service under the WebViewSharedRoutingClientService namespace that also defines two
 * module-name constants.
 */
using TalbeZa.Shared.Services;

namespace TalbeZa.SharedClientServices
{
  public class WebViewSharedRoutingClientService : ClientServiceBase
  {
    public const string BOXSYNC_MODULE = "boxsync";
    public const string PLUGINS_MODULE = "plugins";

    public override string ClientServiceNamespace { get => "WebViewSharedRoutingClientService"; }
  }
}
