/*
 * A command set in which every method forwards one-to-one to an IWebViewBehaviour, registered
 * under the namespace string produced by nameof.
 */
namespace TalbeZa.Core.SharedCommands;

/// <summary>
/// Also see <see cref="IWebViewBehaviour"/>
/// </summary>
internal class WebViewSharedCommands : CommandsBase
{
    public override string CommandsNamespace => nameof(WebViewSharedCommands);
    private IWebViewBehaviour _webViewSharedCommandsBehaviour;
    /// <summary>
    /// Must be set before any command runs. Each method dereferences it without a null check, so an
    /// unset behaviour throws NullReferenceException.
    /// </summary>
    public IWebViewBehaviour WebViewSharedCommandsBehaviour
    {
        get => _webViewSharedCommandsBehaviour;
        set => _webViewSharedCommandsBehaviour = value;
    }

    //Can be called from the webview
    public string GetAuth()
    {
        return WebViewSharedCommandsBehaviour.GetAuthToken();
    }
    
    
    public LongId? GetProjectID()
    {
        return WebViewSharedCommandsBehaviour.GetProjectId();
    }
    
    public void CloseProgram()
    {
        WebViewSharedCommandsBehaviour.CloseProgram();
    }

    public void WebViewWindowDialogHeightUpdated(double heightInPixels)
    {
        WebViewSharedCommandsBehaviour.UpdateDialogHeight(heightInPixels);
    }

    /// <summary>
    /// Virtual, unlike the other methods, so a subclass can report login state without calling the
    /// behaviour.
    /// </summary>
    public virtual bool IsLoggedIn()
    {
        return WebViewSharedCommandsBehaviour.IsLoggedIn();
    }
    
}
