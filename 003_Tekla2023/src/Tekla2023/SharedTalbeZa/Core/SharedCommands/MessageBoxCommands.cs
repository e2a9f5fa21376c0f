using System;
using System.Collections.Generic;

namespace TalbeZa.Core.SharedCommands;
public partial class MessageBoxCommands : CommandsBase
{
    public override string CommandsNamespace => nameof(MessageBoxCommands);

    //This can be set before the message box is opened in order for it to display
    public MessageBoxComponentInfo MessageBoxInfo;

    public MessageBoxComponentInfo GetMessageBoxInfo()
    {
        if (MessageBoxInfo == null)
            throw new Exception("MessageBoxInfo is null");
            
        return MessageBoxInfo;
    }
    
    //This can be set before the message box is opened in order to listen for when a message box is closed
    public Action<int> OnMessageBoxButtonClickAction;
    public void OnMessageBoxButtonClick(int buttonID)
    {
        OnMessageBoxButtonClickAction.Invoke(buttonID);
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

    public sealed class MessageBoxRequest
    {
        public string Message;
        public MessageBoxButtonType ButtonType2;
        public Action Callback;
    }
}
