namespace App
{
    /// <summary>
    /// The web view window as the window of a message box (MessageBoxHost's window factory): made without
    /// options, its browser control is made when the message box asks for it.
    /// </summary>
    public partial class WebViewWindow : IDialogWindow
    {
        public static WebViewWindow Create()
        {
            return new WebViewWindow(null);
        }

        public ScriptWebView GetHost()
        {
            if (_browserControl == null)
            {
                AddBrowserControl(new ScriptWebView(ValidationState.GetProgramKind(), ValidationState.GetPluginVersionString()));
            }
            return _browserControl;
        }
    }
}
