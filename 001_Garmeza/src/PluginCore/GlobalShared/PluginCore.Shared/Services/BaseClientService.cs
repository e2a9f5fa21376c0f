using PluginCore.Shared.Interfaces;
using System;
using System.Reflection;

namespace PluginCore.Shared.Services
{
	public class BaseClientService : ServiceClientBase
	{
		public override string ClientServiceNamespace { get; } = "PluginCore.Shared.Clients";

		public void ReloadPage()
		{
			NotifyRemote(MethodBase.GetCurrentMethod(), Array.Empty<object>());
		}

		public void LockPage()
		{
			NotifyRemote(MethodBase.GetCurrentMethod(), Array.Empty<object>());
		}

		public void UnlockPage()
		{
			NotifyRemote(MethodBase.GetCurrentMethod(), Array.Empty<object>());
		}

		public void SendMessage(string translatedMessage, NotificationType notificationType, int timeout)
		{
			NotifyRemote(MethodBase.GetCurrentMethod(), new object[] {translatedMessage, notificationType, timeout});
		}
	}
}
