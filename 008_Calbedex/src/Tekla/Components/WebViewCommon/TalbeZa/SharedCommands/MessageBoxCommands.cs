/*
 * Message-box commands under the "messagebox" namespace: the host stores a MessageBoxInfo with
 * header, body, icon and buttons, GetMessageBoxInfo returns it, and a click is forwarded by button
 * ID to OnMessageBoxButtonClickAction.
 */
using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
    public partial class MessageBoxCommands : CommandBase
    {
        public override string CommandsNamespace 
            => "messagebox";
        public MessageBoxComponentInfo MessageBoxInfo;

        public MessageBoxComponentInfo GetMessageBoxInfo()
        {
            MessageBoxComponentInfo messageBoxComponentInfo = MessageBoxInfo;

            // A missing MessageBoxInfo surfaces as an exception here instead of as a null result.
            if (messageBoxComponentInfo == null)
                throw new Exception("No message box information provided.");

            return messageBoxComponentInfo;
        }

        public Action<int> OnMessageBoxButtonClickAction;
        public void OnMessageBoxButtonClick(int buttonID)
        {
            // The click delegate must be assigned before this runs; the ID is passed on unchanged.
            OnMessageBoxButtonClickAction(buttonID);
        }

        public class MessageBoxComponentInfo
        {
            public List<MessageBoxComponentButtonInfo> MessageBoxButtonInfos;

            public string MessageBoxHeaderText;
            public string MessageBoxBodyText;
            public MessageBoxIconType MessageBoxIconType;
        }

        public class MessageBoxComponentButtonInfo
        {
            public int ButtonID;
            public string ButtonText;
            public MessageBoxButtonType ButtonType;
        }
    }
}
