/*
 * Feeds a message box its header, body, icon and buttons from the MessageBoxInfo field, and
 * forwards the ID of a clicked button to the assigned action. MessageBoxInfo must be set before
 * the info is requested.
 */
namespace TalbeZa.SharedCommands
{
    using System;
    using System.Collections.Generic;

    public partial class MessageBoxCommands : ServiceCommands
    {
        public Action<int> OnMessageBoxButtonClickAction;

        public MessageBoxComponentInfo MessageBoxInfo;

        public override string CommandsNamespace
        {
            get
            {
                return StringTable.GetString(659994134);
            }
        }

        public MessageBoxComponentInfo GetMessageBoxInfo()
        {
            MessageBoxComponentInfo info = this.MessageBoxInfo;
            // A missing info object raises a general Exception carrying a message from the string
            // table instead of returning null.
            if (info == null)
            {
                throw new Exception(StringTable.GetString(659994127));
            }
            return info;
        }

        public void OnMessageBoxButtonClick(int buttonID)
        {
            // The button ID is passed through unchanged. The action must be assigned, because it
            // is invoked without a null check.
            this.OnMessageBoxButtonClickAction.Invoke(buttonID);
        }

        public class MessageBoxComponentButtonInfo
        {
            public int ButtonID;

            public string ButtonText;

            public MessageBoxButtonType ButtonType;
        }

        public class MessageBoxComponentInfo
        {

            public List<MessageBoxComponentButtonInfo> MessageBoxButtonInfos;

            public string MessageBoxBodyText;

            public string MessageBoxHeaderText;

            public MessageBoxIconType MessageBoxIconType;
        }
    }
}
