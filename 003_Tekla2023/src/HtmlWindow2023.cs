/*
 * Builds the WPF window that hosts the plugin's web view and maps allocation application types to
 * app categories. Create assembles a WebViewControl, attaches shared and session command
 * behaviours, wraps it in a WebViewWindow and registers that window's JavaScript commands with the
 * plugin host. A progress callback resizes the web view as reported heights arrive. The
 * IWindowHost members are explicit and forward to the underlying WPF window properties and events.
 */
using TalbeZa.Core.SharedCommands;
using Calbedex.Plugins.Core.RPC.Commands;
using Calbedex.Plugins.Core.Vx;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

internal static class ApplicationTypeExtensions
{
    /// <summary>
    /// Each named value maps to the category of the same name, except PureBIM, which maps to
    /// CADReview; any value not listed falls back to Unknown.
    /// </summary>
    public static AppCategory ToAppCategory(this Allocation.ApplicationTypeEnum enaum)
    {
        switch (enaum)
        {
            case Allocation.ApplicationTypeEnum.Unknown: return AppCategory.Unknown;
            case Allocation.ApplicationTypeEnum.CalbedexQA: return AppCategory.CalbedexQA;
            case Allocation.ApplicationTypeEnum.CalbedexBV: return AppCategory.CalbedexBV;
            case Allocation.ApplicationTypeEnum.CalbedexFM: return AppCategory.CalbedexFM;
            case Allocation.ApplicationTypeEnum.CalbedexBP: return AppCategory.CalbedexBP;
            case Allocation.ApplicationTypeEnum.CalbedexFreeBIM: return AppCategory.CalbedexFreeBIM;
            case Allocation.ApplicationTypeEnum.PureBIM: return AppCategory.CADReview;
            default: return AppCategory.Unknown;
        }
    }
}

public sealed class WebViewWindow : WebHost.WebViewWindow, IWindowHost
{
    private readonly WebViewControl _window;

    public WebViewWindow(WebViewControl window, int minAxisHeight, int maxAxisHeight)
        : base(typeof(WebViewWindow).Assembly.Location, minAxisHeight, maxAxisHeight)
    {
        _window = window;
    }

    /// <summary>
    /// The axis limits go to the base constructor, while MAX_HEIGHT caps the height applied by the
    /// progress callback in Create.
    /// </summary>
    private static readonly int MAX_AXIS_HEIGHT = 400;
    private static readonly int MIN_AXIS_HEIGHT = 200;
    private static readonly int MAX_HEIGHT = 400;

    /// <inheritdoc />
    public override void DisposeOnClose(object sender, CancelEventArgs e)
    {
        this.CloseAndDispose();
    }

    /// <summary>
    /// Calls DisposeBoundPocker on the hosted control before disposing the control itself.
    /// </summary>
    private void CloseAndDispose()
    {
        this.GetContent().DisposeBoundPocker();
        this.GetContent().Dispose();
    }

    public WebViewControl GetContent() => this._window;

    public static IWindowHost Create()
    {
        // Create plugin window
        var webView = new WebViewControl(
            ValidationState.GetProgramKind(),
            ValidationState.GetPluginVersionString(),
            Logger.GetInstance(),
            ValidationState.IsReady
        );

        var webViewSharedCmds = new WebViewSharedCommands();
        var webViewSharedCommandsBehaviour = new ProgressReporter();
        // SendAndWait runs the resize on the UI thread. The new height is the smallest of the
        // reported height, half the work area and MAX_HEIGHT, so a report of 600 on a 1000-high
        // work area gives min(600, 500, 400) = 400.
        webViewSharedCommandsBehaviour.ProgressCallback = height => UiThreadInvoker.SendAndWait(() =>
        {
            Rect workArea = SystemParameters.WorkArea;
            webView.Height = Math.Min(Math.Min(height, workArea.Height / 2d), MAX_HEIGHT);
        }, null);
        webViewSharedCmds.WebViewSharedCommandsBehaviour = webViewSharedCommandsBehaviour;

        webView.AddSharedCommandBehaviour(webViewSharedCmds);

        webView.AddCommandBehaviour(new SessionCommands());

        var window = new WebViewWindow(webView, MIN_AXIS_HEIGHT, MAX_AXIS_HEIGHT);
        window.SetWebView(webView);

        // Registration happens only after the behaviours and the web view are attached to the
        // window.
        PluginHost.GetInstance().RegisterJavaScriptCommands(window);
        return window;
    }

    /// <summary>
    /// Height reads and writes go to MinHeight rather than Height.
    /// </summary>
    double IWindowHost.GetHeight() => this.MinHeight;
    void IWindowHost.SetHeight(double value) => this.MinHeight = value;
    System.Windows.SizeToContent IWindowHost.GetSizeToContent() => this.SizeToContent;
    void IWindowHost.SetSizeToContent(System.Windows.SizeToContent value) => this.SizeToContent = value;
    void IWindowHost.AddClosingHandler(CancelEventHandler value) => this.Closing += value;
    void IWindowHost.RemoveClosingHandler(CancelEventHandler value) => this.Closing -= value;
    bool? IWindowHost.GetDialogResult() => this.ShowDialog();
    bool? IWindowHost.GetIsChecked() => this.DialogResult;
    void IWindowHost.SetIsChecked(bool? value) => this.DialogResult = value;
    void IWindowHost.Close() => this.Close();
}
