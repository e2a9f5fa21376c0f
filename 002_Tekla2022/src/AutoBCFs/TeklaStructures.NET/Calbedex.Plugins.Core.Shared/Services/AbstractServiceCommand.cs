/*
 * Base for command classes that keep the WebViewHost given at construction and close the window
 * through that host's JavaScript callback helper.
 */
namespace Calbedex.Plugins.Core.Shared.Services
{
    internal abstract class AbstractServiceCommand : ServiceCommands
    {
        private readonly WebViewHost _host;

        protected AbstractServiceCommand(WebViewHost host)
        {
            this._host = host;
        }

        public void CloseWindow(bool refreshParent = false)
        {
            this._host.GetJsCallbackHelper().CloseWindow();
        }
    }
}
