/*
 * Server-side proxy whose methods forward a call to the client by passing their own MethodBase,
 * plus their arguments in parameter order, to CallOnClient. Every method returns void, so these
 * calls only push page reload, lock, unlock, messages and close confirmation.
 */
using System;
using System.Reflection;

namespace Calbedex.Plugins.Core.Shared.Services
{
    public class BaseClientService : ClientServiceBase
    {
        /// <summary>
        /// This property is virtual, so a subclass such as UploadClientService returns its own
        /// value even inside methods inherited from here.
        /// </summary>
        public override string ClientServiceNamespace => "BaseClientService";
        public void ReloadPage()
        {
            CallOnClient(MethodBase.GetCurrentMethod(), Array.Empty<object>());
        }

        public void LockPage()
        {
            CallOnClient(MethodBase.GetCurrentMethod(), Array.Empty<object>());
        }

        public void UnlockPage()
        {
            CallOnClient(MethodBase.GetCurrentMethod(), Array.Empty<object>());
        }

        public void SendMessage(string translatedMessage, Notifications.MessageLevel notificationType, int timeout)
        {
            CallOnClient(
              MethodBase.GetCurrentMethod(),
              new object[] {
              translatedMessage,
              notificationType,
              timeout
              });
        }

        public void ConfirmWindowClose()
        {
            CallOnClient(MethodBase.GetCurrentMethod(), Array.Empty<object>());
        }
    }
}
