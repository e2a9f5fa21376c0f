using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Calbedex.Plugins.Core.Shared.Services;

namespace ChangeSummary
{
    /// <summary>
    /// Interaction logic for PluginUi.xaml
    /// </summary>
    public sealed partial class TeklaPluginUi : UserControl, IContentHost, IDisposable
    {
        private HtmlView _surface;
        protected readonly string pageKey;
        private bool disposed;
        private EventHandler OnDispose;

        public TeklaPluginUi(string uid)
        {
            pageKey = uid;
            ComponentLoader.fnc(this, StringTable.GetString(2140935779));
        }

        #region IDisposable Members
        public event EventHandler ContentReady
        {
            add { this.OnDispose += value; }
            remove { this.OnDispose -= value; }
        }

        public string GetUid()
        {
            return pageKey;
        }

        /// <summary>
        /// Disposes this instanse and clears the container.
        /// </summary>
        public void Dispose()
        {
            DisposeManaged(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Loads a new view into the layout grid
        /// </summary>
        /// <param name="source">Source of the content</param>
        /// <param name="url">URL to display</param>
        /// <param name="info">Size and start address of the content</param>
        public void LoadView(ContentSource source, string url, ContentInfo info)
        {
            ClearChildren();
            HtmlView htmlView = new HtmlView(source, url, info.ihl, info.ihm);
            _surface = htmlView;
            if (info.ihn != null)
            {
                Navigate(info.ihn);
            }
            this.layoutGrid.Children.Add(_surface);
        }

        /// <summary>
        /// Generic dispose method for this object
        /// </summary>
        /// <param name="disposing">True if disposing is intended, otherwise false</param>
        protected void DisposeManaged(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    try
                    {
                        this.OnDispose?.Invoke(this, EventArgs.Empty);
                    }
                    catch
                    {
                    }
                    this.ClearChildren();
                }
                this.disposed = true;
            }
        }

        public void InvokeService<ClientServiceType>(Action<ClientServiceType> action) where ClientServiceType : BaseClientService, new()
        {
            ServiceInvoker<ClientServiceType> invoker = new ServiceInvoker<ClientServiceType>();
            invoker.invoke = action;
            invoker.owner = this;
            if (this._surface != null)
            {
                UiDispatcher.ivp(new Action(invoker.Run));
            }
        }

        public bool IsViewVisible()
        {
            return this._surface != null && this._surface.IsVisible && this.IsVisible;
        }

        /// <summary>
        /// Disposes and removes all children of the layout grid
        /// </summary>
        public void ClearChildren()
        {
            foreach (object child in this.layoutGrid.Children)
            {
                IDisposable disposable = child as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            this.layoutGrid.Children.Clear();
        }

        public HtmlView GetView()
        {
            return this._surface;
        }

        public void ExecuteCommand<ServiceCommandsType>(ServiceCommandsType action) where ServiceCommandsType : CommandBase
        {
            if (this._surface != null)
            {
                if (this.disposed)
                    return;

                this._surface.nxv(action);
            }
        }

        /// <summary>
        /// Load URL to WebUi
        /// </summary>
        /// <param name="url">Complete URL to load WebUi from</param>
        public void Navigate(Uri url)
        {
            if (this._surface != null)
            {
                this.Dispatcher.Invoke((Action)(() => this._surface.Source = url));
                return;
            }
            Logger.fvy($"Could not load specified url <{url}> because no WebUi has been loaded yet.", null);
        }

        /// <summary>
        /// Load URL to WebUi
        /// </summary>
        /// <param name="slug">Slug to load</param>
        /// <param name="target">Target to load WebUi from</param>
        /// <param name="route">Route to change to on loaded UI</param>
        public void NavigateToPage(UnitScale slug, string target, string route)
        {
            string slugName = slug.ToString();
            string webUrl = CreateUrlForUi(slugName, route, target); 
            this.Navigate(new Uri(webUrl));
        }

        private string CreateUrlForUi(string slugName, string route, string target)
        {
            string[] parts = { target, slugName, route ?? "" };
            string url = String.Join("/", parts);
            return url;
        }

        /// <summary>
        /// Set focus to this control
        /// </summary>
        public void FocusView()
        {
            this.Focus();
        }

        #endregion

        private sealed partial class ServiceInvoker<T> where T : BaseClientService, new()
        {
            public Action<T> invoke;
            public TeklaPluginUi owner;
        }
    }
}
