namespace Wizard
{
    /// <summary>The web view that the image panel shows (its page address set through Source).</summary>
    public class ImageItem : Microsoft.Web.WebView2.Wpf.WebView2
    {
    }
}
