/*
 * ToolWindow is a WebViewWindow that hosts one WebViewControl and exposes its window operations
 * through IWindowView. CreateWindow is the entry point that assembles it. It builds the control
 * from VersionProvider settings and attaches shared and session command handlers. It then wraps
 * the control in a window sized by the minimum constants and registers that window with
 * HandleValidator. When the window closes, OnClosingDispose navigates the control to a blank page
 * and then disposes it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Login;

public sealed class ToolWindow : WebViewWindow, IWindowView
{
    private static readonly int MIN_WIDTH = 400;
    private static readonly int MIN_HEIGHT = 200;
    private static readonly int MAX_HEIGHT_ON_SCREEN = 400;

    private readonly WebViewControl _webView;

    public ToolWindow(WebViewControl webView, int minHeight, int minWidth) : base(StringPool.GetString(744384083), minHeight, minWidth)
    {
        _webView = webView;
    }

    public override void OnClosingDispose(object sender, CancelEventArgs e)
    {
        DisposeWebView();
    }

    private void DisposeWebView()
    {
        GetContent().NavigateToBlank();
        GetContent().Dispose();
    }

    public WebViewControl GetContent()
    {
        return _webView;
    }

    public static IWindowView CreateWindow()
    {
        var webView = new WebViewControl(VersionProvider.GetWebAppUrl(), VersionProvider.GetEnvironment(), Logger.GetErrorHandler(), VersionProvider.IsDevelopment);
        var webViewCommand = new TalbeZa.Core.SharedCommands.WebViewSharedCommands
        {
            WebViewSharedCommandsBehaviour = new ViewportBridge
            {
                ScaleChanged = newHeight => UiDispatcher2.InvokeOnUiThread(() =>
                {
                    // Height follows the web app's requested height but is capped at half the
                    // screen work area and at MAX_HEIGHT_ON_SCREEN. For a request of 700 on a
                    // 1000-high work area, min(700, 500) = 500, then min(500, 400) = 400. The
                    // change is dispatched to the UI thread because WPF controls may only be
                    // changed on their owning thread.
                    webView.Height = Math.Min(
                        Math.Min(newHeight, SystemParameters.WorkArea.Height / 2),
                        MAX_HEIGHT_ON_SCREEN);
                }, null)
            }
        };
        webView.AttachSharedLogic(webViewCommand);
        webView.AttachSessionLogic(new Calbedex.Plugins.Core.RPC.Commands.SessionCommands());

        var toolWindow = new ToolWindow(webView, MIN_HEIGHT, MIN_WIDTH);
        toolWindow.SetWebView(webView);
        HandleValidator.GetInstance().RegisterWindow(toolWindow);
        return toolWindow;
    }

    /// <summary>
    /// Height through this interface means MinHeight, not the window's current Height.
    /// </summary>
    double IWindowView.GetHeight()
    {
        return this.MinHeight;
    }

    void IWindowView.SetHeight(double height)
    {
        this.MinHeight = height;
    }

    System.Windows.SizeToContent IWindowView.GetSizeToContent()
    {
        return this.SizeToContent;
    }

    void IWindowView.SetSizeToContent(System.Windows.SizeToContent sizeToContent)
    {
        this.SizeToContent = sizeToContent;
    }

    void IWindowView.AddClosing(CancelEventHandler handler)
    {
        this.Closing += handler;
    }

    void IWindowView.RemoveClosing(CancelEventHandler handler)
    {
        this.Closing -= handler;
    }

    /// <summary>
    /// ShowDialog opens the window modally and blocks until it closes, then returns the dialog
    /// result.
    /// </summary>
    bool? IWindowView.GetIsAccepted()
    {
        return this.ShowDialog();
    }

    bool? IWindowView.GetDialogResult()
    {
        return this.DialogResult;
    }

    void IWindowView.SetDialogResult(bool? result)
    {
        this.DialogResult = result;
    }

    void IWindowView.Close3()
    {
        this.Close();
    }
}
