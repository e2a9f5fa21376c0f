/*
 * Hosts a single HtmlView in a WPF window whose title is composed from the environment and cloud
 * stack. Closing runs three handlers in subscription order. CancelClose first decides whether to
 * cancel, HandleClosing then disposes the content, and a final handler raises Dismissed; the last
 * two do nothing when the close was cancelled. ClearContent disposes the grid children and the
 * held view before dropping them, and Dispose runs it only once.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Calbedex.Plugins.Core.Shared.Services;

namespace ChangeSummary
{
    public partial class OfflineWindow : Window, IContentHost, IDisposable
    {
        private HtmlView webView;
        private bool disposed;
        private bool isClosing;
        private readonly bool hideOnClosing;
        protected readonly string windowName;

        public OfflineWindow(string url, int height, int width, string title, int minHeight = 0, int minWidth = 0, bool hideOnClosing = false)
        {
            // A blank environment string gives an empty env, and the cloud stack is bracketed with
            // a leading space only when present. For example, "Prod" and "eu" with title "Setup"
            // give "... [Prod] [eu] - Setup".
            string env = !string.IsNullOrWhiteSpace(CadProgramFactory.GetEnvironment().ToString()) ? CadProgramFactory.GetEnvironment().ToString() : string.Empty;
            string cloudstack = !string.IsNullOrWhiteSpace(CadProgramFactory.GetCloudStack()) ? ($" [{CadProgramFactory.GetCloudStack()}]") : string.Empty;
            // The URL is kept as the window name and returned by GetFilename.
            this.windowName = url;
            this.Title = $"Calbedex Cloud Plugins [{env}]{cloudstack} - {title}";
            this.Height = height;
            this.Width = width;
            this.MinHeight = minHeight;
            this.MinWidth = minWidth;
            this.hideOnClosing = hideOnClosing;

            // This must be subscribed first so that e.Cancel is already decided when the later
            // handlers check it.
            this.Closing += CancelClose;
            this.Closing += HandleClosing;
            ComponentLoader.ApplyWindowStyle(this, "PLUGIN_PAGES_TOP_AREA_TRANSPARENCY_HEIGHT");
            this.Icon = ImageLoader.LoadIcon("DalLogo128");
            Closing += delegate(Object window, System.ComponentModel.CancelEventArgs e)
            {
                if (e.Cancel)
                {
                    return;
                }
                // Exceptions from Dismissed subscribers are swallowed so they cannot disturb the
                // close.
                try { Dismissed?.Invoke(this, EventArgs.Empty); } catch { }
            };
        }

        public event EventHandler Dismissed;

        public void CancelClose(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !CanClose();
        }

        public bool CanClose()
        {
            // With hideOnClosing false, closing is always allowed; otherwise it is allowed only
            // after AllowClose.
            return this.hideOnClosing == false || this.isClosing;
        }

        public string GetFilename()
        {
            return this.windowName;
        }

        public void AllowClose()
        {
            isClosing = true;
        }

        public void ShowContent(ContentSource source, string name, ContentInfo info)
        {
            var view = new HtmlView(source, name, info.Parameters, info.Options);
            SetContent(view);
            if (info.StartUri != null)
                NavigateTo(info.StartUri);
        }

        public void SetContent(HtmlView view)
        {
            ClearContent();

            this.webView = view;
            // The view is stored in webView even when this type check fails, but in that case it
            // is never added to the grid.
            if (ElementHelper.IsOfType(view, "WebView2"))
                ContentGrid.Children.Add(view);
        }

        public bool HasVisibleContent()
        {
            // Requires both a held view and for the view and the window to be visible.
            return this.webView != null && this.webView.IsVisible && this.IsVisible;
        }

        public void UseClientService<ClientServiceType>(Action<ClientServiceType> action) where ClientServiceType : BaseClientService, new()
        {
            var state = new ServiceActionState<ClientServiceType>();
            state.Callback = action;
            state.Owner = this;
            // With no view held, the callback is never dispatched.
            if (webView != null)
                UiDispatcher.Invoke(new Action(state.Run));
        }

        public HtmlView GetContent()
        {
            return this.webView;
        }

        public void ExecuteCommand<ServiceCommandsType>(ServiceCommandsType command) where ServiceCommandsType : CommandBase
        {
            if (webView == null)
                return;
            if (disposed)
                return;
            webView.ExecuteCommand(command);
        }

        public void NavigateTo(Uri url)
        {
            if (this.webView != null)
            {
                // Assigning Source on the window's dispatcher lets callers on other threads
                // navigate, and Invoke blocks until it is done.
                this.Dispatcher.Invoke(() => webView.Source = url);
                return;
            }

            Logger.ReportExceptionMessage($"Unable to navigate to navigate URL {url} not able to be found", null);
        }

        public void FocusWindow()
        {
            Focus();
        }

        public void ClearContent()
        {
            // Every grid child that implements IDisposable is disposed, and webView is then
            // disposed separately because it may not be in the grid.
            foreach (var uiElement in ContentGrid.Children)
            {
                var MainScreenDispose = uiElement as IDisposable;
                MainScreenDispose?.Dispose();
            }
            webView?.Dispose();
            ContentGrid.Children.Clear();
            this.webView = null;
        }

        public virtual void HandleClosing(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
                return;

            // Unsubscribing stops a later close from running this handler again.
            this.Closing -= this.HandleClosing;
            Dispose();
        }

        public virtual void CallIframeFunction(string functionName)
        {
            NavigateTo(new Uri(functionName));
        }

        public virtual void LoadJoinedUrl(string command, string data, string target)
        {
            // The parts are joined in the order command, target, data; for example command "a",
            // data "b" and target "c" give "a&c&b".
            var joined = JoinParts(new[] { command, target, data });
            if (webView != null)
                this.Dispatcher.Invoke(() => webView.Source = new Uri(joined));
        }

        protected string JoinParts(string[] strings)
        {
            var separator = $"&";
            return string.Join(separator, strings);
        }

        protected virtual void DisposeManaged(bool disposing)
        {
            // The flag turns repeated calls into no-ops, and ExecuteCommand also checks it before
            // using the view.
            if (disposed)
                return;
            if (disposing)
                ClearContent();
            disposed = true;
        }

        public void Dispose()
        {
            DisposeManaged(true);
            GC.SuppressFinalize(this);
        }

        private sealed partial class ServiceActionState<T> where T : BaseClientService, new()
        {
            /// <summary>
            /// Holds the action and the owning window that are passed to the dispatcher by
            /// UseClientService.
            /// </summary>
            public Action<T> Callback;
            public OfflineWindow Owner;
        }
    }
}
