using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Core;
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace WebHost
{
    /// <summary>
    /// Window that hosts the plugin's web view.
    /// </summary>
    public partial class WebViewWindow : Window, IPluginWindow, IDisposable
    {
        private WebViewControl WebViewer;
        /// <summary>Indicates whether the object has already been disposed</summary>
        private bool disposed = false;
        private bool allowClosing = false;
        private readonly bool IsMaximizingAllowed;
        protected readonly string BaseUrl;
        /// <summary>Event handler for Close</summary>
        private EventHandler _onClose;

        /// <summary>
        /// Creates an instance of <see cref="WebViewWindow"/>
        /// </summary>
        public WebViewWindow(IClientWindow window)
        {
            string programType = !String.IsNullOrWhiteSpace(ValidationState.GetProgramType().ToString()) ? ValidationState.GetProgramType().ToString() : String.Empty;
            string versionText = !String.IsNullOrWhiteSpace(ValidationState.GetPluginVersionString()) ? $" ― Version: {ValidationState.GetPluginVersionString()}." : String.Empty;
            BaseUrl = window?.PluginUrl;

            Title = "Calbedex Fast Drawing [" + programType + "]" + versionText + " " + window?.Caption;
            Height = window?.Height ?? 200;
            Width = window?.Width ?? 400;
            MinHeight = window?.MinHeight ?? 0;
            MaxHeight = window?.MaxHeight ?? Double.PositiveInfinity;
            MinWidth = window?.MinWidth ?? 0;
            MaxWidth = window?.MaxWidth ?? Double.PositiveInfinity;

            if (window != null && window.CadHandle != IntPtr.Zero) SetHandle(window.CadHandle);
            IsMaximizingAllowed = window?.IsMaximizingAllowed ?? false;

            Closing += HandleClosing;
            Closing += DisposeOnClose;
            WindowUtils.SetValue(this, "ContentBackground");
            Icon = ImageUtils.GetImage();

            // Notify listeners that the window is closing
            Closing += (sender, e) =>
            {
                if (e.Cancel) return;

                try
                {
                    _onClose?.Invoke(this, EventArgs.Empty);
                }
                catch { }
            };

            Dispatcher.UnhandledException += ClientDispatcherUnhandledException;
        }

        /// <summary>
        /// Adds a handler that is called when the window closes.
        /// </summary>
        public void AddClosedHandler(EventHandler handler)
        {
            _onClose += handler;
        }

        /// <summary>
        /// Removes a handler that is called when the window closes.
        /// </summary>
        public void RemoveClosedHandler(EventHandler handler)
        {
            _onClose -= handler;
        }

        /// <summary>
        /// Logs an unhandled exception of the dispatcher
        /// </summary>
        private static void ClientDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (e.Handled) return;

            var errorMessage = $"Main Application Error: Window '{sender}'";
            Logger.LogWarning(errorMessage, e.Exception);
        }

        /// <summary>
        /// Occurs at the point when the user clicks the close button (X).
        /// </summary>
        public void HandleClosing(object sender, CancelEventArgs e)
        {
            e.Cancel = !IsCloseAllowed();
        }

        /// <summary>
        /// This is the client's way of handling permission to close the window
        /// </summary>
        public bool IsCloseAllowed()
        {
            if (!IsMaximizingAllowed) return true;

            return allowClosing;
        }

        /// <summary>
        /// Returns the URL.
        /// </summary>
        public string GetWindowTitle()
        {
            return BaseUrl;
        }

        /// <summary>
        /// Sends a friendly close signal to the client, she will now allow the window to close.
        /// </summary>
        public void ConfirmClose()
        {
            allowClosing = true;
        }

        /// <summary>
        /// Creates the web view, places it in the window and navigates to the help page if one is given.
        /// </summary>
        public void ShowMessage(ProgramKind kind, string environmentFolder, ReportOptions options)
        {
            var webViewer = new WebViewControl(kind, environmentFolder, options.ErrorCallback, options.ShowDialog);
            SetWebView(webViewer);
            InitializeWebViewSafety(webViewer);

            if (options.HelpUrl != null)
            {
                Navigate(options.HelpUrl);
            }
        }

        /// <summary>
        /// Subscribes to the error related events of the web view once its core has been initialised.
        /// </summary>
        private void InitializeWebViewSafety(WebViewControl webViewer)
        {
            webViewer.CoreWebView2InitializationCompleted += (sender, e) => {
                if (!e.IsSuccess || webViewer?.CoreWebView2 == null)
                {
                    Logger.LogError($"WebView initialization failed or CoreWebView2 is null.", null);
                    return;
                }

                try
                {
                    // Subscribe to error related events
                    webViewer.CoreWebView2.ProcessFailed += CoreWebView2_ProcessFailed;
                    webViewer.CoreWebView2.Environment.BrowserProcessExited += BrowserProcessExited_Handler;

                    Logger.LogInformation($"WebView initialization completed. Current URL: {webViewer.Source}", null);
                }
                catch
                {
                    Logger.LogError($"Failed to access WebView or WebView2 is null. Webview Name:{webViewer.Name}. URL:{webViewer.Source}", null);
                }
            };
        }

        /// <summary>
        /// Event handler for process failures in the CoreWebView2.
        /// </summary>
        private async void CoreWebView2_ProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs args)
        {
            try
            {
                if (args.ProcessFailedKind == CoreWebView2ProcessFailedKind.RenderProcessUnresponsive)
                {
                    Logger.LogError(
                        "_Webview2 - Missing Installation: Web viewer runtime is not installed on this machine.\n\n" +
                        "This may be because:\n" +
                        "1. The user account lacks administrator privileges\n" +
                        "2. The IT department blocked the Calbedex AU runtime installation\n\n" +
                        "Please contact your IT department to install 'Microsoft Web View 2 Runtime'.",
                        null);

                    return;
                }
                var errorMessage = $"Web Browser - 'ProcessFailed': {args.ExitCode}, Kind:{args.ProcessFailedKind}, Reason:{args.Reason}, Description:'{args.ProcessDescription}'";
                Logger.LogError(errorMessage, default);

                Logger.LogError($"Web Viewer Error: The Web Viewer has encountered a fatal browser process failure. The window will now close to free up plugin resources.", null);

                Focus();
                Close();

                if (Dispatcher != null)
                {
                    await Dispatcher.InvokeAsync(() =>
                    {
                        MessageBoxes.Show(MessageFactory.Message007.GetText(), MessageFactory.Message006.GetText(), DialogButtons.OK, MessageIcon.Asterisk);
                    });
                }
            }
            catch { }
        }

        private static void BrowserProcessExited_Handler(object sender, CoreWebView2BrowserProcessExitedEventArgs e)
        {
            try
            {
                if (e.BrowserProcessExitKind == CoreWebView2BrowserProcessExitKind.Normal) return;

                var errorMessage = $"Web Browser - 'EbrowserProcessExited': {e.BrowserProcessExitKind}";
                Logger.LogError(errorMessage, default);
            }
            catch { }
        }

        /// <summary>
        /// Releases the current web view and places the given one in the window.
        /// </summary>
        protected void SetWebView(WebViewControl webViewer)
        {
            Focus();
            WebViewer = webViewer;

            if (Guard.NotNull(webViewer, "webViewer"))
            {
                HostGrid.Children.Add(webViewer);
            }
        }

        /// <summary>
        /// Returns whether both the web view and the window are visible.
        /// </summary>
        public new bool IsVisible()
        {
            return WebViewer != null && WebViewer.IsVisible && base.IsVisible;
        }

        /// <summary>
        /// A button outside the client has been clicked, need to forward data to client
        /// </summary>
        public void UseService<ClientServiceType>(Action<ClientServiceType> action) where ClientServiceType : BaseClientService, new()
        {
            if (WebViewer != null) UiThreadInvoker.RunOnThread(() => action(UiThreadInvoker.ClientService<ClientServiceType>()));
        }

        /// <summary>
        /// Returns the hosted web view.
        /// </summary>
        public WebViewControl GetWebView()
        {
            return WebViewer;
        }

        /// <summary>
        /// A data sharing methods (from server to client)
        /// </summary>
        public void RegisterCommands<ServiceCommandsType>(ServiceCommandsType commands) where ServiceCommandsType : CommandsBase
        {
            if (WebViewer != null && disposed == false) WebViewer.RegisterCommands(commands);
        }

        /// <summary>
        /// Changes the current address of the web view
        /// </summary>
        public void Navigate(Uri uri)
        {
            if (WebViewer != null)
            {
                Dispatcher.Invoke(() => { WebViewer.Source = uri; });
                return;
            }

            Logger.LogError($"Cannot navigate to '{uri}', the web view has not been created.", null);
        }

        public new void Show()
        {
            base.Focus();
        }

        /// <summary>
        /// Disposes the hosted controls and the web view and clears the window.
        /// </summary>
        public new void Focus()
        {
            foreach (object child in HostGrid.Children)
            {
                if (child is IDisposable disposable) disposable.Dispose();
            }

            WebViewer?.Dispose();
            HostGrid.Children.Clear();
            WebViewer = null;
        }

        //Called when the window closes to destroy its resources.
        public virtual void DisposeOnClose(object sender, CancelEventArgs e)
        {
            if (e.Cancel) return;

            Closing -= DisposeOnClose;
            Dispose();
        }

        /// <summary>
        /// Navigates the web view to the given address.
        /// </summary>
        public virtual void NavigateToUrl(string url)
        {
            Navigate(new Uri(url));
        }

        /// <summary>
        /// Joins the given parts to an address and navigates the web view to it.
        /// </summary>
        public virtual void NavigateWithParameters(string baseAddress, string query, string path)
        {
            string url = JoinParts(new string[] { baseAddress, path, query });

            if (WebViewer != null)
            {
                Dispatcher.Invoke(() => { WebViewer.Source = new Uri(url); });
            }
        }

        #region INTERNAL LOGIC

        /// <summary>
        /// Sets or changes the owner window safely
        /// </summary>
        private void SetWindowOwnerSafely(IntPtr hwnd)
        {
            try
            {
                if (!PluginHost.IsValidWindowHandle(hwnd))
                {
                    Logger.LogWarning($"Invalid window handle for window '{this}'.", null);
                    return;
                }

                if (!IsLoaded)
                {
                    WindowInteropHelper helper = new WindowInteropHelper(this);
                    helper.Owner = hwnd;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError($"Failed to set window owner: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Sets a new parent CAD window handle as owner of the window.
        /// </summary>
        /// <param name="cadHandle">New CAD window handle to set as owner</param>
        public void SetHandle(IntPtr cadHandle)
        {
            if (cadHandle == IntPtr.Zero)
            {
                return;
            }

            if (Dispatcher?.CheckAccess() != true)
            {
                if (Dispatcher != null && !Dispatcher.HasShutdownStarted && !Dispatcher.HasShutdownFinished)
                {
                    Dispatcher.Invoke(() => SetWindowOwnerSafely(cadHandle));
                }
                return;
            }

            SetWindowOwnerSafely(cadHandle);
        }

        /// <summary>
        /// Gets the current window handle.
        /// </summary>
        /// <returns>The current window handle (IntPtr)</returns>
        public IntPtr GetHandle()
        {
            if (Dispatcher?.CheckAccess() != true)
            {
                return IntPtr.Zero;
            }

            try
            {
                return new WindowInteropHelper(this).Handle;
            }
            catch (Exception ex)
            {
                Logger.LogError("Failed to get owner handle", ex);
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Joins <paramref name="values"/> together with the specified seperator and return the result.
        /// </summary>
        /// <param name="values">Array of things to join together</param>
        protected string JoinParts(string[] values)
        {
            return string.Join("/", values);
        }

        #endregion

        #region DISPOSE PATTERN

        /// <summary>Cleans up and disposes resources.</summary>
        protected virtual void DisposeResources(bool v)
        {
            if (disposed) return;
            if (v)
            {
                if (WebViewer?.CoreWebView2 != null)
                {
                    WebViewer.CoreWebView2.ProcessFailed -= CoreWebView2_ProcessFailed;
                    WebViewer.CoreWebView2.Environment.BrowserProcessExited -= BrowserProcessExited_Handler;
                }

                Focus();

                if (Application.Current != null) Application.Current.DispatcherUnhandledException -= ClientDispatcherUnhandledException;

                Dispatcher.UnhandledException -= ClientDispatcherUnhandledException;
            }

            disposed = true;
        }

        /// <summary>
        /// Cleans up and disposes resources.
        /// </summary>
        public void Dispose()
        {
            DisposeResources(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
