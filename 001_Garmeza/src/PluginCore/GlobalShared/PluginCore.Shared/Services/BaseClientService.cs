using PluginCore.Shared.Interfaces;
using System;
using System.Reflection;

namespace PluginCore.Shared.Services
{
	public class BaseClientService : IClientService
	{
		public override string ClientServiceNamespace { get; } = "PluginCore.Shared.Clients";

		public void ReloadPage()
		{
			ProcessCall(MethodBase.GetCurrentMethod(), Array.Empty<object>());
		}

		public void LockPage()
		{
			ProcessCall(MethodBase.GetCurrentMethod(), Array.Empty<object>());
		}

		public void UnlockPage()
		{
			ProcessCall(MethodBase.GetCurrentMethod(), Array.Empty<object>());
		}

		public void SendMessage(string translatedMessage, NotificationType notificationType, int timeout)
		{
			ProcessCall(MethodBase.GetCurrentMethod(), new object[] {translatedMessage, notificationType, timeout});
		}
	}
}
