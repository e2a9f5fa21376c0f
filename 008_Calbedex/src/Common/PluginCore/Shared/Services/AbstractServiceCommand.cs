using System.Linq;

namespace PluginCore.Shared.Services
{
    public abstract class AbstractServiceCommand : CommandBase
    {
        private readonly IServiceHost _host;

        protected AbstractServiceCommand(IServiceHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Closes the WPF window with the provided <paramref name="refreshParent"/>
        /// parameter. If <paramref name="refreshParent"/> is true, It will also 
        /// request a data refresh from the frontEnd Services in the WPF Window.
        /// </summary>
        /// <param name="refreshParent">True if the WPF Window should request a data refresh, False if otherwise.</param>
        public void CloseWindow(bool refreshParent = false)
        {
            _host.WindowManager().RefreshParentOnClose(refreshParent);
            _host.WindowManager().CloseWindow();
        }
    }
}
