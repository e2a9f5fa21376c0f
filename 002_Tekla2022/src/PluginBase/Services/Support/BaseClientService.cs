/*
 * Base for client services: the reload, lock, unlock and notification methods each forward their
 * own MethodInfo and arguments to CallClientMethod, under a namespace that subclasses can
 * override.
 */
using System.Reflection;

namespace PluginCore.Shared.Services;

public class BaseClientService : ClientServiceBase
{
	public override string ClientServiceNamespace => StringTable.Resolve(-1556140004);

	public void ReloadPage()
	{
		CallClientMethod(MethodInfo.GetCurrentMethod());
	}

	public void LockPage()
	{
		CallClientMethod(MethodInfo.GetCurrentMethod());
	}

	public void UnlockPage()
	{
		CallClientMethod(MethodInfo.GetCurrentMethod());
	}

	public void SendMessage(string translatedMessage, NotificationType notificationType, int timeout)
	{
		CallClientMethod(MethodInfo.GetCurrentMethod(), translatedMessage, notificationType, timeout);
	}
}
