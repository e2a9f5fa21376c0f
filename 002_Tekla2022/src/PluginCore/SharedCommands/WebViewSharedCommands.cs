/*
 * Forwards shared web-view calls for authentication, the project ID, closing the program and
 * dialog height to one behaviour object. That object must be set first, or every call throws
 * NullReferenceException.
 */
using TalbeZa.Shared.Services;

namespace TalbeZa.SharedCommands
{
  public class WebViewSharedCommands : CommandBase
  {
    public override string CommandsNamespace => "WebViewSharedCommands";

    public WebViewBehaviour WebViewSharedCommandsBehaviour { get; set; }

    public string GetAuth() => WebViewSharedCommandsBehaviour.GetAuth();
    public int? GetProjectID() => WebViewSharedCommandsBehaviour.GetProjectID();
    public void CloseProgram() => WebViewSharedCommandsBehaviour.CloseProgram();
    public void WebViewWindowDialogHeightUpdated(double heightInPixels) => WebViewSharedCommandsBehaviour.WebViewWindowDialogHeightUpdated(heightInPixels);
  }
}
