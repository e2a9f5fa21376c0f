using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Shared.Services;
using Microsoft.Web.WebView2.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Login
{
    public partial class WebViewWindow : Window, IServiceClient, IDisposable
    {
        #region Properties

        private WebViewControl _webViewBase;

        private bool _isDisposed;

        private bool _isClosingApproved;

        private readonly bool _isClosingAllowed;

        protected readonly string initialPage;

        #endregion

        #region Events

        /// <summary>
        /// Defines an event, which is invoked when window closing has been accepted
        /// </summary>
        private new event EventHandler Closed;

        #endregion

        #region Constructor

        public WebViewWindow(MeasurementRecord optionsSettings)
        {
            var cadProgram = ValidationState.GetProgramType();

            string cadProgramInfo = string.IsNullOrWhiteSpace(cadProgram.ToString()) ? string.Empty : cadProgram.ToString();

            string projectInfo = !string.IsNullOrWhiteSpace(VersionProvider.GetProjectUrl()) ? "\nProject Url: " + VersionProvider.GetProjectUrl() + "\n" : string.Empty;

            this.Title = $"{ConstantDictionary.PluginSettings.PluginName} - {cadProgramInfo}" + projectInfo
                + optionsSettings?.Description;

            this.initialPage = optionsSettings?.Title;

            this.Height = optionsSettings?.Count ?? 200;
            this.Width = optionsSettings?.Index ?? 400;
            this.MinHeight = optionsSettings?.Sum ?? 0;
            this.MaxHeight = optionsSettings?.Minimum ?? double.PositiveInfinity;
            this.MinWidth = optionsSettings?.Total ?? 0;
            this.MaxWidth = optionsSettings?.Maximum ?? double.PositiveInfinity;

            if (optionsSettings != null && optionsSettings.Handle != IntPtr.Zero)
            {
                this.SetParentWindow(optionsSettings.Handle);
            }

            this._isClosingAllowed = optionsSettings?.IsValid ?? false;

            this.Closing += this.OnWindowClosing;
            this.Closing += this.OnClosingDispose;

            WindowHelper.SetDefaultWindowButtons(this);

            this.Icon = ImageResources.Icon19();

            this.Closing += WPFBaseWindow_Closing_webView2;

            this.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
        }

        #endregion

        #region Event

        public void AddConnectedHandler(EventHandler handler)
        {
            this.Closed += handler;
        }

        public void RemoveConnectedHandler(EventHandler handler)
        {
            this.Closed -= handler;
        }

        private static void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Log unhandled exceptions that occur in the Dispatcher.

            // If the exception has been handled, we don't need to do anything else
            if (e.Handled) { return; }

            Logger.LogError($"Exception has been unhandled in {sender}", e.Exception);
        }

        /// <summary>
        /// Defines, what should happen, when the window is closing
        /// </summary>
        public void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Cancel unless the window may close
            e.Cancel = !this.CanClose();
        }

        public virtual void OnClosingDispose(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }

            this.Closing -= this.OnClosingDispose;
            this.Dispose();
        }

        /// <summary>
        /// Checks if the window can close or if it needs user confirmation
        /// </summary>
        public bool CanClose()
        {
            // Closes directly unless the options require an approval
            if (!this._isClosingAllowed)
            {
                return true;
            }

            // Otherwise it will return if the user has approved it to be closed
            return this._isClosingApproved;
        }

        /// <summary>
        /// Approves closing of the window, when the options require an approval.
        /// </summary>
        public void ApproveClose()
        {
            this._isClosingApproved = true;
        }

        private void WPFBaseWindow_Closing_webView2(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }

            try
            {
                this.Closed?.Invoke(this, EventArgs.Empty);
            }
            catch { }
        }

        #endregion

        #region Event handlers for WebView when window is closing

        /// <summary>
        /// Attaches the failure handlers, once the WebView2 control has been initialized.
        /// </summary>
        private void HookWebViewInitialization(WebViewControl webView)
        {
            webView.CoreWebView2InitializationCompleted += (sender, e) =>
            {
                if (!e.IsSuccess || webView?.CoreWebView2 is null)
                {
                    Logger.LogFatal("WebView2 could not be initialized.", null);
                    return;
                }

                try
                {
                    webView.CoreWebView2.ProcessFailed += this.WebViewBase_ProcessFailed;
                    webView.CoreWebView2.Environment.BrowserProcessExited += WebViewEnvironment_BrowserProcessExited;
                    Logger.LogWarning(string.Format("WebView2 initialized with source: {0}", webView.Source), null);
                }
                catch
                {
                    Logger.LogFatal(string.Format("Failed to attach WebView2 event handlers for {0} with source: {1}", webView.Name, webView.Source), null);
                }
            };
        }

        /// <summary>
        /// Show an error, if the WebView2 control encounters a failure, different from a browser-level error. Such as network connection errors
        /// or browser crash events.
        /// </summary>
        private async void WebViewBase_ProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e)
        {
            try
            {
                if (e.ProcessFailedKind == CoreWebView2ProcessFailedKind.RenderProcessUnresponsive)
                {
                    Logger.LogFatal("WebViewBase crashed and reloaded successfully.", null);
                    return;
                }

                Logger.LogFatal($"WebViewBase encountered a failure with:\n" +
                    $"ExitCode: {e.ExitCode}\n" +
                    $"ProcessFailedKind: {e.ProcessFailedKind}\n" +
                    $"Reason: {e.Reason}\n" +
                    $"ProcessDescription: {e.ProcessDescription}", null);

                Logger.LogFatal("WebViewBase could not be loaded.", null);

                this.Open();
                this.Close();
                if (this.Dispatcher is not null)
                {
                    await this.Dispatcher.InvokeAsync(() =>
                    {
                        MessageBoxService.ShowPrompt(CommandFactory.WebViewNotSupported.GetText(), CommandFactory.WebViewErrorCaption.GetText(), DialogButtons.OK, AlertIcon.Asterisk);
                    });
                }
            }
            catch { }
        }

        /// <summary>
        /// Logs a failure of the WebView2 browser process, unless it exited normally.
        /// </summary>
        private static void WebViewEnvironment_BrowserProcessExited(object sender, CoreWebView2BrowserProcessExitedEventArgs e)
        {
            try
            {
                if (e.BrowserProcessExitKind == CoreWebView2BrowserProcessExitKind.Normal)
                {
                    return;
                }

                Logger.LogFatal($"WebViewEnvironment browser process encountered a failure with:\n BrowserProcessExitKind: {e.BrowserProcessExitKind}", null);
            }

            // Silent: In case the Renderer no longer exist
            catch { }
        }

        #endregion

        #region Helper methods - Gui

        /// <summary>
        /// Disposes and removes the current content of the root grid, including the web view.
        /// </summary>
        public void Open()
        {
            var oldItems = this.rootGrid.Children.GetEnumerator();
            while (oldItems.MoveNext())
            {
                if (oldItems.Current is not IDisposable disposable) { continue; }
                disposable.Dispose();
            }
            (this._webViewBase as IDisposable)?.Dispose();
            this.rootGrid.Children.Clear();
            this._webViewBase = null;
        }

        protected void SetWebView(WebViewControl webViewBase)
        {
            this.Open();

            this._webViewBase = webViewBase;
            if (Guards.WarnIfNull(webViewBase, "webViewBase"))
            {
                this.rootGrid.Children.Add(webViewBase);
            }
        }

        #endregion

        #region Methods - Publics

        /// <summary>
        /// Creates the web view, shows it in the window and navigates to the endpoint of the options, if one is given.
        /// </summary>
        public void InitializeWebView(PageContext pageContext, string pageName, ServiceOptions options)
        {
            WebViewControl webView = new WebViewControl(pageContext, pageName, options.LogAction, options.Verbose);
            this.SetWebView(webView);
            this.HookWebViewInitialization(webView);
            if (options.Endpoint != null)
            {
                this.SetBaseUri(options.Endpoint);
            }
        }

        /// <summary>
        /// Returns the page the window was opened with.
        /// </summary>
        public string GetServiceName()
        {
            return this.initialPage;
        }

        /// <summary>
        /// Returns whether the web view and the window are visible.
        /// </summary>
        public bool IsOpen()
        {
            return this._webViewBase != null && this._webViewBase.IsVisible && this.IsVisible;
        }

        /// <summary>
        /// Invokes a service with the given action on a new thread, if a web view is present.
        /// </summary>
        /// <typeparam name="ClientServiceType">The type of ClientService</typeparam>
        /// <param name="serverFunction">Must be an public Action that is not an abstract or an interface member</param>
        public void Use<ClientServiceType>(Action<ClientServiceType> serverFunction)
            where ClientServiceType : BaseClientService, new()
        {
            if (this._webViewBase is not null)
            {
                UiDispatcher2.RunOnNewThread(() =>
                {
                    _ = this._webViewBase.InvokeServiceWithAction<ClientServiceType>(serverFunction);
                });
            }
        }

        /// <summary>
        /// Return a WebViewControl reference.
        /// </summary>
        public WebViewControl GetWebView()
        {
            return this._webViewBase;
        }

        /// <summary>
        /// Passes the service commands to the web view, unless the window has been disposed.
        /// </summary>
        /// <param name="serviceCommands">ServiceCommands defines remote service to be called, with parameters to be passed as argument</param>
        public void RegisterCommands<ServiceCommandsType>(ServiceCommandsType serviceCommands)
            where ServiceCommandsType : ServiceCommands
        {
            if (this._webViewBase != null && !this._isDisposed)
            {
                this._webViewBase.InvokeServiceWithData(serviceCommands);
            }
        }

        /// <summary>
        /// Navigates the web view to the given URI, if a web view is present
        /// </summary>
        /// <param name="uri">The URI to navigate to.</param>
        public void SetBaseUri(Uri uri)
        {
            if (this._webViewBase != null)
            {
                System.Action navigateeToSource = () => this._webViewBase.Source = uri;
                this.Dispatcher.Invoke(navigateeToSource);
            }
            else
            {
                Logger.LogFatal($"Could not navigate to angular uri - {uri}, due to angular navigation not ready or null", null);
            }
        }

        /// <summary>
        /// Gives focus to the window.
        /// </summary>
        public void Close2()
        {
            this.Focus();
        }

        /// <summary>
        /// Joins the given values and navigates the web view to the result.
        /// </summary>
        public virtual void InvokeFunction(string functionName, string message, string guid)
        {
            string[] parameters = new[] { functionName, guid, message };
            var combinedString = this.JoinSegments(parameters);

            if (this._webViewBase != null)
            {
                System.Action setUri = () => this._webViewBase.Source = new Uri(combinedString);
                this.Dispatcher.Invoke(setUri);
            }
        }

        public virtual void NavigateToUrl(string url)
        {
            this.SetBaseUri(new Uri(url));
        }

        /// <summary>
        /// Sets the given handle as owner of this window, unless the window is already loaded.
        /// </summary>
        /// <param name="parentHwnd">A handle to the parent window</param>
        private void AttachParentWindow(IntPtr parentHwnd)
        {
            try
            {
                // Checks if it is a valid pointer before trying to use it in the window library.
                if (!HandleValidator.IsComWindow(parentHwnd))
                {
                    Logger.LogError($"Tried to attach to Tekla Structures - but Tekla Structures handle was not valid. \nHandle: {this}", null);
                    return;
                }

                // It is not allowed to try to set parent, when window is loaded/loading
                if (!this.IsLoaded)
                {
                    WindowInteropHelper interopHelper = new(this);
                    {
                        interopHelper.Owner = parentHwnd;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogFatal($"An Error has occurred while trying to attach to the Parent window\n{e.Message}", e);
            }
        }

        /// <summary>
        /// Sets the parent window of this window, on the dispatcher thread if needed.
        /// </summary>
        /// <param name="parentHwnd">Pointer to the window under this window</param>
        public void SetParentWindow(IntPtr parentHwnd)
        {
            if (parentHwnd == IntPtr.Zero)
            {
                return;
            }

            var dispatcherAccessIsPossible = this.Dispatcher?.CheckAccess() ?? false;

            // Can only invoke on the main thread.  Hence we need to enqueue.
            if (!dispatcherAccessIsPossible)
            {
                if (this.Dispatcher != null && !this.Dispatcher.HasShutdownStarted && !this.Dispatcher.HasShutdownFinished)
                {
                    System.Action setParentOnDispatch = () => AttachParentWindow(parentHwnd);
                    this.Dispatcher.Invoke(setParentOnDispatch);
                }

                return;
            }

            AttachParentWindow(parentHwnd);
        }

        /// <summary>
        /// Method to get the current Windows handle
        /// </summary>
        public IntPtr GetCurrentHwnd()
        {
            if (this.Dispatcher is null || !this.Dispatcher.CheckAccess())
            {
                return IntPtr.Zero;
            }

            try
            {
                return new WindowInteropHelper(this).Handle;
            }
            catch (Exception ex)
            {
                Logger.LogFatal("Failed to retrieve the current Hwnd", ex);
                return IntPtr.Zero;
            }
        }

        #endregion

        #region Methods - Helpers

        /// <summary>
        /// Combines multiple strings, using a slash.
        /// </summary>
        protected string JoinSegments(string[] combinedString)
        {
            return string.Join("/", combinedString);
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Overridable Disposable method, which is invoked on a closing/closed/disposing event. If WebView control and/or the Window
        /// has not already been disposed, it will clean those objects properly.
        /// </summary>
        protected virtual void ReleaseResources(bool disposing)
        {
            if (this._isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Detach ProcessFailed event and close the WebView2 control instance
                if (this._webViewBase?.CoreWebView2 is not null)
                {
                    this._webViewBase.CoreWebView2.ProcessFailed -= WebViewBase_ProcessFailed;
                    this._webViewBase.CoreWebView2.Environment.BrowserProcessExited -= WebViewEnvironment_BrowserProcessExited;
                }

                this.Open();

                if (System.Windows.Application.Current is not null)
                {
                    System.Windows.Application.Current.DispatcherUnhandledException -= Dispatcher_UnhandledException;
                }

                this.Dispatcher.UnhandledException -= Dispatcher_UnhandledException;
            }

            this._isDisposed = true;
        }

        /// <summary>
        /// Releases the resources of the window. A disposed window cannot be reopened.
        /// </summary>
        public void Dispose()
        {
            this.ReleaseResources(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
