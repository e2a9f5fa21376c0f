namespace PluginCore.Shared.Services;

/// <summary>
/// An abstract class that is used by all commands in the view or edit window
/// </summary>
public abstract class AbstractServiceCommand : CommandBase
{
	private readonly IServiceHost _host;

	protected AbstractServiceCommand(IServiceHost host)
	{
		_host = host;
	}

	/// <summary>
	/// Closes the current window
	/// </summary>
	/// <param name="refreshParent">If the parent window should be refreshed</param>
	public void CloseWindow(bool refreshParent = false)
	{
		_host.GetWindow().CloseWindow(refreshParent);
		_host.GetWindow().Unlock();
	}
}
