/*
 * Serves a message-box view under PluginMessageBoxCommands. The owner fills MessageBoxInfo with
 * the header, body, icon and buttons, and assigns the click delegate. The view reads the info and
 * reports the ID of the clicked button.
 */
using TalbeZa.Shared.Services;
using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
  public partial class MessageBoxCommands : CommandBase
  {

    public override string CommandsNamespace => "PluginMessageBoxCommands";

    public MessageBoxComponentInfo MessageBoxInfo;

    public MessageBoxComponentInfo GetMessageBoxInfo()
    {
      // Throws a plain Exception instead of returning null, so a view that asks before the info is
      // set gets an error.
      if (MessageBoxInfo == null) throw new Exception("MessageBoxComponentInfo is null");
      return MessageBoxInfo;
    }

    public Action<int> OnMessageBoxButtonClickAction;

    /// <summary>
    /// Passes the clicked ButtonID through unchanged. It throws NullReferenceException if no
    /// delegate is assigned.
    /// </summary>
    public void OnMessageBoxButtonClick(int buttonID) => OnMessageBoxButtonClickAction(buttonID);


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
  }
}
