/*
 * Holds a message box description (header, body, icon and buttons) that UI code assigns, declares
 * "messagebox" as its command namespace, and passes button clicks by integer ID to a delegate.
 * Both public fields must be set before GetMessageBoxInfo or OnMessageBoxButtonClick is called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalbeZa.Core.SharedCommands
{
    public partial class MessageBoxCommands : ServiceCommands
    {
        public MessageBoxComponentInfo MessageBoxInfo;
        public Action<int> OnMessageBoxButtonClickAction;

        public sealed class MessageBoxButtonSpec
        {
            public string Text;
            public ButtonType2 ButtonType2;
            public Action Callback;
        }

        public class MessageBoxComponentButtonInfo
        {
            public int ButtonID;
            public string ButtonText;
            public ButtonType2 ButtonType;
        }

        public class MessageBoxComponentInfo
        {
            public List<MessageBoxComponentButtonInfo> MessageBoxButtonInfos;
            public string MessageBoxHeaderText;
            public string MessageBoxBodyText;
            public MessageBoxIcon MessageBoxIconType;
        }

        public override string CommandsNamespace => "messagebox";

        public MessageBoxComponentInfo GetMessageBoxInfo()
        {
            // Throws instead of returning null, so callers never receive a missing description.
            return MessageBoxInfo ?? throw new Exception("MessageBoxInfo not set in UI code");
        }

        public void OnMessageBoxButtonClick(int buttonID)
        {
            // The ID is passed on unchanged. The action must already be assigned, or this call
            // throws NullReferenceException.
            OnMessageBoxButtonClickAction(buttonID);
        }
    }
}
