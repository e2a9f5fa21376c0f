/*
 * Gives client-side page control (reload, lock, unlock, messages) by forwarding each call's
 * reflected MethodBase and arguments to ExecuteClientServiceMethod.
 */
using System.Reflection;

namespace PluginCore.Shared.Services
{
	public class BaseClientService : AbstractClientService
	{
		public override string ClientServiceNamespace
		{
			get
			{
				return "Client";
			}
		}

		public void ReloadPage()
		{
			ExecuteClientServiceMethod(MethodBase.GetCurrentMethod(), new object[0]);
		}

		public void LockPage()
		{
			ExecuteClientServiceMethod(MethodBase.GetCurrentMethod(), new object[0]);
		}

		public void UnlockPage()
		{
			ExecuteClientServiceMethod(MethodBase.GetCurrentMethod(), new object[0]);
		}

		public void SendMessage(string translatedMessage, WebBrowserNotificationType notificationType, int timeout)
		{
			// Arguments travel in this order: message text, notification type, timeout.
			ExecuteClientServiceMethod(MethodBase.GetCurrentMethod(), new object[] { translatedMessage, notificationType, timeout });
		}
	}
}
