namespace App.Wizard
{
    /// <summary>
    /// The web view that shows the content of a plug-in message box or issue window
    /// (its Source is set to the page that renders the message).
    /// </summary>
    public sealed class PreviewImage : Microsoft.Web.WebView2.Wpf.WebView2
    {
    }
}
