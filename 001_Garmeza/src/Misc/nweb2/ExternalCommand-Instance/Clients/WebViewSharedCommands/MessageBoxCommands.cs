/*
 * Supplies a message box with its content and reports button clicks back: the owner sets
 * MessageBoxInfo and the click action, and each click passes its button ID on unchanged.
 */
using PluginCore.Shared.Services;
using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
    public partial class MessageBoxCommands : BaseServiceCommand
    {
        public MessageBoxComponentInfo MessageBoxInfo;
        public Action<int> OnMessageBoxButtonClickAction;

        public override string CommandsNamespace => nameof(MessageBoxCommands);

        public MessageBoxComponentInfo GetMessageBoxInfo()
        {
            // Fails with a named error when the info was never set, rather than returning null.
            if (MessageBoxInfo == null)
            {
                throw new Exception($"{nameof(MessageBoxInfo)} has not been set");
            }
            return MessageBoxInfo;
        }

        public void OnMessageBoxButtonClick(int buttonID)
        {
            // Unlike GetMessageBoxInfo there is no check here; an unassigned action throws
            // NullReferenceException.
            OnMessageBoxButtonClickAction(buttonID);
        }

        public class MessageBoxComponentInfo
        {
            public List<MessageBoxComponentButtonInfo> MessageBoxButtonInfos;
            public string MessageBoxHeaderText;
            public string MessageBoxBodyText;
            public WebViewMessageBoxIconType MessageBoxIconType;
        }

        public class MessageBoxComponentButtonInfo
        {
            public int ButtonID;
            public string ButtonText;
            public WebViewMessageBoxButtonType ButtonType;
        }
    }
}
