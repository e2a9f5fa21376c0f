/*
 * Command base that holds its PluginServiceHost and closes the window through that host's window
 * content.
 */
namespace Calbedex.Plugins.Core.Shared.Services
{
    internal abstract class AbstractServiceCommand : CommandsBase
    {
        private readonly PluginServiceHost _host;

        protected AbstractServiceCommand(PluginServiceHost host)
        {
            _host = host;
        }

        public void CloseWindow(bool refreshParent = false)
        {
            _host.GetWindowContent().CloseWindow();
        }
    }
}
