/*
 * Base command that holds a host and closes its GUI window: CloseWindow first signals the close,
 * passing refreshParent, and only then closes.
 */
namespace PluginCore.Shared.Services
{
	public abstract class AbstractServiceCommand : AbstractCommand
	{
		private readonly IHost _host;

		protected AbstractServiceCommand(IHost host)
		{
			_host = host;
		}

		public void CloseWindow(bool refreshParent = false)
		{
			_host.GuiExecutor().TriggerCloseWindow(refreshParent);
			_host.GuiExecutor().CloseWindow();
		}
	}
}
