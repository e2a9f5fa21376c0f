using System.Reflection;

namespace PluginCore.Shared.Services
{
    public class BaseClientService : ClientServiceBase
    {
        public override string ClientServiceNamespace => "plugins.common";

        /// <summary>
        /// Reloads the page.
        /// </summary>
        public void ReloadPage() => ClientInvoke(MethodBase.GetCurrentMethod());
        /// <summary>
        /// Locks the page UI.
        /// </summary>
        public void LockPage() => ClientInvoke(MethodBase.GetCurrentMethod());
        /// <summary>
        /// Unlocks the page UI.
        /// </summary>
        public void UnlockPage() => ClientInvoke(MethodBase.GetCurrentMethod());


        public void SendMessage(string translatedMessage, NotificationType notificationType, int timeout)
        {
            ClientInvoke(MethodBase.GetCurrentMethod(), translatedMessage, notificationType, timeout);
        }
    }
}
