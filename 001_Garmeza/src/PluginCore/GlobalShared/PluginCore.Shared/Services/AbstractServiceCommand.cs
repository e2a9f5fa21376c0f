using PluginCore.Shared.Interfaces;

namespace PluginCore.Shared.Services
{
    public abstract class AbstractServiceCommand : ServiceCommands
    {
        private readonly IHost _host;

        protected AbstractServiceCommand(IHost host)
        {
            _host = host;
        }

        public void CloseWindow(bool refreshParent = false)
        {
            _host.GetUiService().CloseWindow(refreshParent);
            _host.GetUiService().RefreshWindow();
        }
    }
}
