/*
 * Client-side service whose public methods each pass their own MethodBase, from GetCurrentMethod,
 * and their arguments to the inherited NotifyRemote. The namespace string comes from a resource
 * lookup. Methods without parameters pass an empty array.
 */
using System;
using System.Reflection;

namespace Calbedex.Plugins.Core.Shared.Services
{
    public class BaseClientService : ServiceClientBase
    {
        public override string ClientServiceNamespace => ResourceStrings.LookupString(-337353060);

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

        public void SendMessage(string translatedMessage, Notifier.NoticeKind notificationType, int timeout)
        {
            // The array lists the values in parameter order: message, kind, timeout.
            NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { translatedMessage, notificationType, timeout });
        }

        public void ConfirmWindowClose()
        {
            NotifyRemote(MethodBase.GetCurrentMethod(), Array.Empty<object>());
        }
    }
}
