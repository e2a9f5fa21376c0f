using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Calbedex.Plugins.Core.Shared.Services;
using Microsoft.Web.WebView2.Core;

namespace App
{
    public partial class WebViewWindow : Window, IWebViewHost2, IDisposable
    {
        private ScriptWebView _browserControl;
        private bool _isDisposed;
        private bool _closeAllowed;
        private readonly bool _confirmClose;
        protected readonly string hostName;

        private event EventHandler closeRequestedEvent;

        public WebViewWindow(ValueRange options)
        {
            var programType = ValidationState.GetProgramType();
            string programName = string.IsNullOrWhiteSpace(programType.ToString()) ? string.Empty : ValidationState.GetProgramType().ToString();
            string versionPart = !string.IsNullOrWhiteSpace(ValidationState.GetPluginVersionString()) ? ResourceStrings.LookupString(-337355847) + ValidationState.GetPluginVersionString() + ResourceStrings.LookupString(-337355855) : string.Empty;
            hostName = options?.label;

            Title = string.Concat(ResourceStrings.LookupString(-337355863), programName, ResourceStrings.LookupString(-337355874), versionPart, ResourceStrings.LookupString(-337367599), options?.description);
            this.Height = options?.rank ?? 200;
            this.Width = options?.level ?? 400;
            MinHeight = options?.minimum ?? 0;
            MaxHeight = options?.minimumDistance ?? double.PositiveInfinity;
            MinWidth = options?.maximum ?? 0;
            MaxWidth = options?.maximumDistance ?? double.PositiveInfinity;

            if (options != null && options.handle != IntPtr.Zero)
            {
                SetParentHandle(options.handle);
            }

            _confirmClose = options?.isEnabled ?? false;
            Closing += OnClosingConfirm;
            Closing += DisposeOnClose;
            WindowHelpers.Initialize(this, ResourceStrings.LookupString(-337355891));
            Icon = IconCache.GetIcon19();
            Closing += OnClosingNotify;
            this.Dispatcher.UnhandledException += OnDispatcherUnhandledException;
        }

        public void AddClosedHandler(EventHandler handler)
        {
            closeRequestedEvent += handler;
        }

        public void RemoveClosedHandler(EventHandler handler)
        {
            closeRequestedEvent -= handler;
        }

        private static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            Logger.LogWarning(string.Format(ResourceStrings.LookupString(-337355778), sender), e.Exception);
        }

        public void OnClosingConfirm(object sender, CancelEventArgs e)
        {
            e.Cancel = !CanClose();
        }

        public bool CanClose()
        {
            if (_confirmClose)
            {
                return _closeAllowed;
            }
            return true;
        }

        private void OnClosingNotify(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }

            try
            {
                closeRequestedEvent?.Invoke(this, EventArgs.Empty);
            }
            catch
            {
            }
        }

        public string GetHostName()
        {
            return hostName;
        }

        public void AllowClose()
        {
            _closeAllowed = true;
        }

        public void Navigate(ProgramKind kind, string address, ConnectionOptions connection)
        {
            ScriptWebView browser = new ScriptWebView(kind, address, connection.ErrorCallback, connection.IsSecure);
            AddBrowserControl(browser);
            AttachInitializationHandler(browser);

            if (connection.ServerUri != null)
            {
                SetUri(connection.ServerUri);
            }
        }

        private void AttachInitializationHandler(ScriptWebView browser)
        {
            browser.CoreWebView2InitializationCompleted += (object sender, CoreWebView2InitializationCompletedEventArgs e) =>
            {
                if (!e.IsSuccess || browser?.CoreWebView2 is not CoreWebView2 coreWebView)
                {
                    Logger.LogError(ResourceStrings.LookupString(-337356318), null);
                    return;
                }

                try
                {
                    coreWebView.ProcessFailed += OnProcessFailed;
                    coreWebView.Environment.BrowserProcessExited += OnBrowserProcessExited;
                    Logger.LogInfo(string.Format(ResourceStrings.LookupString(-337356791), browser.Source), null);
                }
                catch
                {
                    Logger.LogError(string.Format(ResourceStrings.LookupString(-337356733), browser.Name, browser.Source), null);
                }
            };
        }

        private async void OnProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e)
        {
            try
            {
                if (e.ProcessFailedKind == CoreWebView2ProcessFailedKind.RenderProcessUnresponsive)
                {
                    Logger.LogError(ResourceStrings.LookupString(-337356548), null);
                    return;
                }

                Logger.LogError(string.Format(ResourceStrings.LookupString(-337356590), e.ExitCode, e.ProcessFailedKind, e.Reason, e.ProcessDescription), null);
                Logger.LogError(ResourceStrings.LookupString(-337355944), null);

                Show();
                Close();

                if (Dispatcher != null)
                {
                    await Dispatcher.InvokeAsync(() =>
                    {
                        MessageBoxHelper.QueryValue(MessageCatalog.ProcessFailedMessage.GetText(), MessageCatalog.ProcessFailedCaption.GetText(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    });
                }
            }
            catch
            {
            }
        }

        private static void OnBrowserProcessExited(object sender, CoreWebView2BrowserProcessExitedEventArgs e)
        {
            try
            {
                if (e.BrowserProcessExitKind != CoreWebView2BrowserProcessExitKind.Normal)
                {
                    string message = string.Format(ResourceStrings.LookupString(-337355840), e.BrowserProcessExitKind);
                    Logger.LogError(message, null);
                    return;
                }
            }
            catch
            {
            }
        }

        protected void AddBrowserControl(ScriptWebView browser)
        {
            Show();

            _browserControl = browser;

            if (Guards.CheckNotNull(browser, ResourceStrings.LookupString(-337356284)))
            {
                contentGrid.Children.Add(browser);
            }
        }

        public bool IsReady()
        {
            return
                _browserControl != null &&
                ((UIElement)_browserControl).IsVisible &&
                this.IsVisible;
        }

        public void UseService<ClientServiceType>(Action<ClientServiceType> method) where ClientServiceType : BaseClientService, new()
        {
            if (_browserControl != null)
            {
                ThreadingHelper.RunOnNewThread(() =>
                {
                    method(_browserControl.GetServiceAsync<ClientServiceType>().GetAwaiter().GetResult());
                });
            }
        }

        public ScriptWebView GetBrowser()
        {
            return _browserControl;
        }

        public void RegisterCommands<ServiceCommandsType>(ServiceCommandsType commands) where ServiceCommandsType : ServiceCommands
        {
            if (_browserControl != null && !_isDisposed)
            {
                _browserControl.TryRegisterCommands(commands);
            }
        }

        public void SetUri(Uri uri)
        {
            if (_browserControl != null)
            {
                Dispatcher.Invoke(() => { _browserControl.Source = uri; });
                return;
            }
            Logger.LogError(string.Format(ResourceStrings.LookupString(-337356443), uri), null);
        }

        public void Close2()
        {
            this.Focus();
        }

        public new void Show()
        {
            foreach (var child in contentGrid.Children)
            {
                if (child is IDisposable disposableChild)
                {
                    disposableChild.Dispose();
                }
            }

            (_browserControl as System.Windows.Interop.HwndHost)?.Dispose();

            contentGrid.Children.Clear();
            _browserControl = null;
        }

        public virtual void DisposeOnClose(object sender, CancelEventArgs e)
        {
            // Skip if you rather want to cancel closing the window...
            if (e.Cancel) return;

            Closing -= DisposeOnClose;

            // Dispose only when not cancelling closing...
            Dispose();
        }

        public virtual void NavigateTo(string location)
        {
            SetUri(new Uri(location));
        }

        public virtual void NavigateWithParameters(string fileProviderId, string fileTempStoredPath, string fileName)
        {
            var source = JoinUrlParts(new[] { fileProviderId, fileName, fileTempStoredPath });
            if (_browserControl != null)
            {
                this.Dispatcher.Invoke(() => { _browserControl.Source = new Uri(source); });
            }
        }

        private void SetOwnerHandle(nint handle)
        {
            try
            {
                if (!HandleValidator.IsValidHandle(handle))
                {
                    Logger.LogWarning(string.Format(ResourceStrings.LookupString(-337356194), this), null);
                    return;
                }

                if (!IsLoaded)
                {
                    new System.Windows.Interop.WindowInteropHelper(this).Owner = handle;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337356137) + ex.Message, ex);
            }
        }

        public void SetParentHandle(nint handle)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }

            Dispatcher appDispatcher = this.Dispatcher;
            if (!(appDispatcher?.CheckAccess() ?? false))
            {
                if (appDispatcher != null && !(appDispatcher.HasShutdownStarted || appDispatcher.HasShutdownFinished))
                {
                    appDispatcher.Invoke(() => { SetOwnerHandle(handle); });
                }
                return;
            }

            SetOwnerHandle(handle);
        }

        public nint GetWindowHandle()
        {
            nint returnHandle = IntPtr.Zero;

            Dispatcher appDispatcher = this.Dispatcher;
            if (appDispatcher == null || !appDispatcher.CheckAccess())
            {
                return IntPtr.Zero;
            }

            try
            {
                nint handle = new WindowInteropHelper(this).Handle;
                returnHandle = handle;
            }
            catch (Exception ex)
            {
                Logger.LogError(ResourceStrings.LookupString(-337356067), ex);
                return IntPtr.Zero;
            }

            return returnHandle;
        }

        protected string JoinUrlParts(string[] parts)
        {
            string delimiter = ResourceStrings.LookupString(-337367521);
            var values = parts;
            return string.Join(delimiter, values);
        }

        // --------------------------------------------------------------------------------------
        // Perform disposal/cleanup actions if needed.
        //
        // Inspired by: https://learn.microsoft.com/en-us/dotnet/standard/garbage-collection/implementing-dispose
        // Flow example: https://learn.microsoft.com/en-us/dotnet/standard/garbage-collection/implementing-dispose?view=netframework-4.8#basic-dispose-pattern
        //  - Only clean up managed resources inside dispose.
        // --------------------------------------------------------------------------------------
        protected virtual void ReleaseResources(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (_browserControl?.CoreWebView2 != null)
                {
                    _browserControl.CoreWebView2.ProcessFailed -= OnProcessFailed;
                    _browserControl.CoreWebView2.Environment.BrowserProcessExited -= OnBrowserProcessExited;
                }

                Show();
                if (Application.Current != null)
                {
                    Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
                }
                Dispatcher.UnhandledException -= OnDispatcherUnhandledException;
            }

            _isDisposed = true;
        }

        // --------------
        // ---          ---
        // ---  Dispose  ---
        // ---          ---
        // --------------
        public void Dispose()
        {
            ReleaseResources(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
