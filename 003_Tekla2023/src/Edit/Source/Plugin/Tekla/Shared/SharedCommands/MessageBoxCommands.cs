using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
    /// <summary>
    /// Commands the javascript has available for calling
    /// </summary>
    public partial class MessageBoxCommands : apu
    {
        public class MessageBoxComponentButtonInfo
        {
            public int ButtonID;
            public string ButtonText;
            public MessageBoxButtonType ButtonType;
        }

        public class MessageBoxComponentInfo
        {
            public List<MessageBoxComponentButtonInfo> MessageBoxButtonInfos;
            public string MessageBoxHeaderText;
            public string MessageBoxBodyText;
            public MessageBoxIconType MessageBoxIconType;
        }

        /// <summary>
        /// The namespace used to register the command in JavaScript
        /// </summary>
        public override string CommandsNamespace { get { return "MessageBoxCommands"; } }

        /// <summary>
        /// Message box info
        /// </summary>
        public MessageBoxComponentInfo MessageBoxInfo;

        /// <summary>
        /// Command method for JavaScript to get message box info
        /// </summary>
        /// <returns>MessageBoxComponentInfo</returns>
        public MessageBoxComponentInfo GetMessageBoxInfo()
        {
            if (MessageBoxInfo != null)
            {
                return MessageBoxInfo;
            }

            throw new Exception("MessageBoxInfo is null");
        }

        /// <summary>
        /// Action that gets called when a button is clicked in the message box
        /// </summary>
        public Action<int> OnMessageBoxButtonClickAction;

        /// <summary>
        /// Command method for JS to call when a message box button is clicked in JS by user
        /// </summary>
        public void OnMessageBoxButtonClick(int buttonID)
        {
            OnMessageBoxButtonClickAction(buttonID);
        }
    }
}
