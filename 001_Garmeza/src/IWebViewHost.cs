/*
 * Disposable host that keeps IWebViewHost2 plugins. It launches, finds, closes and registers them,
 * reports the current and last plugin, and exposes its window handle.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Calbedex.Plugins.Core.Shared.Services;

public interface IWebViewHost:IDisposable
{
    void LaunchPlugin(IWebViewHost2 plugin);
	void ScheduleClose();
	/// <summary>
	/// CommandType must derive from ServiceCommands; the commands are registered together with the
	/// plugin and a source Uri.
	/// </summary>
	void RegisterPlugin<CommandType>(IWebViewHost2 plugin, System.Collections.Generic.List<CommandType> commands, System.Uri source) where CommandType:ServiceCommands;
	void SafeLaunchPlugin(IWebViewHost2 plugin);
	IWebViewHost2 FindPlugin(string name);
	IWebViewHost2 GetCurrentPlugin();
	IWebViewHost2 GetLastPlugin();
	void ShutdownCurrent();
	/// <summary>
	/// The new() constraint means ClientServiceType must have a public parameterless constructor as
	/// well as deriving from BaseClientService.
	/// </summary>
	void ApplyToPlugin<ClientServiceType>(IWebViewHost2 plugin, System.Action<ClientServiceType> action) where ClientServiceType:BaseClientService, new();
	bool ContainsPlugin(IWebViewHost2 plugin);
	void ClosePlugin(string name);
	IntPtr GetHandle();
}
