/*
 * Client-side proxy for calls into the page's basePlugin namespace. Each method passes its own
 * MethodBase to NotifyRemote, together with its arguments in parameter order, and returns nothing.
 */
namespace Calbedex.Plugins.Core.Shared.Services
{
    using Calbedex.Plugins.Core.Shared.Messages.PageMessages;
    using System;
    using System.Reflection;

    using Calbedex.Plugins.Core.RPC.ClientService;
    using Calbedex.Plugins.Core.Shared.Messages.ErrorOverlayMessages;
    using Calbedex.Plugins.Core.Shared.Messages.WindowMessages;
    using Calbedex.Plugins.Core.Shared.Messages.NotificationsMessages;

    public class BaseClientService : RemoteServiceClient
    {
        /// <summary>
        /// Subclasses override this, and virtual dispatch means their value is what an instance
        /// reports, including for these inherited methods.
        /// </summary>
        public override string ClientServiceNamespace => "basePlugin";

        public void ReloadPage()
        {
            // Parameterless notifications pass Array.Empty rather than allocating a new empty
            // array.
            this.NotifyRemote(MethodBase.GetCurrentMethod(), Array.Empty<object>());
        }

        public void LockPage()
        {
            this.NotifyRemote(MethodBase.GetCurrentMethod(), Array.Empty<object>());
        }
        
        public void UnlockPage()
        {
            this.NotifyRemote(MethodBase.GetCurrentMethod(), Array.Empty<object>());
        }

        public void SendMessage(string translatedMessage, MessageDispatcher.NotificationKind notificationType, int timeout)
        {
            // Array order matches the parameter order: message, kind, timeout.
            this.NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { translatedMessage, notificationType, timeout });
        }

        public void ConfirmWindowClose()
        {
            this.NotifyRemote(MethodBase.GetCurrentMethod(), Array.Empty<object>());
        }
    }
}
