/*
 * Hosts a browser control inside a WPF window and lets callers swap, navigate, command and tear
 * down that control. The title is built at construction from session values and an id. Closing the
 * window disposes the hosted control and then raises the dismissed notification. The control lives
 * in one field that SetBrowser replaces and DisposeBrowser clears, and the navigation and command
 * methods skip their work while it is null. Disposal runs once, guarded by a flag that
 * ExecuteCommand also checks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Shared.Services;

namespace ExportWizard
{
	public partial class BrowserWindow : Window, IBrowserHost, IDisposable
	{
		private BrowserControl browser;

		private bool disposed;

		protected readonly string StartUrl;

		private EventHandler dismissed;

		[global::System.Runtime.CompilerServices.SpecialName]
		public void AddDismissedHandler(EventHandler handler)
		{
			// Lock-free subscribe: it combines with the current list and retries the
			// compare-exchange until no other thread changed the field in between, so concurrent
			// adds are not lost.
			EventHandler eventHandler = this.dismissed;
			EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
				eventHandler = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.dismissed, value, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void RemoveDismissedHandler(EventHandler handler)
		{
			// Same retry loop as AddDismissedHandler but using Delegate.Remove; removing a handler
			// that was never added leaves the list unchanged.
			EventHandler eventHandler = this.dismissed;
			EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
				eventHandler = global::System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.dismissed, value, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public BrowserWindow(string url, int height, int width, string id, int minHeight = 0, int minWidth = 0)
		{
			// Blank session values become empty strings so they add nothing to the title; text2
			// gets its surrounding resource strings only when present.
			string text = ((!string.IsNullOrWhiteSpace(SessionInfo.jgo().ToString())) ? SessionInfo.jgo().ToString() : string.Empty);
			string text2 = ((!string.IsNullOrWhiteSpace(SessionInfo.jgt())) ? (ResourceLookup.GetString(-697918471) + SessionInfo.jgt() + ResourceLookup.GetString(-697918479)) : string.Empty);
			StartUrl = url;
			base.Title = ResourceLookup.GetString(-697918519) + text + ResourceLookup.GetString(-697918522) + text2 + ResourceLookup.GetString(-697903816) + id;
			base.Height = height;
			base.Width = width;
			base.MinHeight = minHeight;
			base.MinWidth = minWidth;
			// Registered before the dismissed delegate below, so on close the browser is disposed
			// before dismissed listeners run.
			Closing += HandleClosing;
			WindowHelper.dew(this, ResourceLookup.GetString(-697918507));
			base.Icon = ImageLoader.ird(ResourceLookup.GetString(-697918682));
			Closing += delegate
			{
				try
				{
					// Exceptions from dismissed listeners are swallowed so a failing listener
					// cannot interrupt the close.
					dismissed?.Invoke(this, EventArgs.Empty);
				}
				catch
				{
				}
			};
		}

		public string GetStartUrl()
		{
			return StartUrl;
		}

		public void CreateBrowser(PageSource window, string url, NavigationOptions initialSize)
		{
			// The control is installed before navigating because NavigateToUri only posts a
			// notification when no browser is set; a null hsh skips navigation.
			BrowserControl browserControl = new BrowserControl(window, url, initialSize.hsf, initialSize.hsg);
			SetBrowser(browserControl);
			if (initialSize.hsh != null)
			{
				NavigateToUri(initialSize.hsh);
			}
		}

		public void SetBrowser(BrowserControl control)
		{
			// Any previous control is disposed first, so only one browser is held. The field is
			// set even when the ebz check fails and the control is not added to the grid.
			DisposeBrowser();
			browser = control;
			if (ControlFilter.ebz(control, ResourceLookup.GetString(-697918666)))
			{
				ContentGrid.Children.Add(control);
			}
		}

		public bool IsBrowserVisible()
		{
			if (browser != null)
			{
				BrowserControl browserControl = browser;
				// Reports visible only when both the control and the window have IsVisible set.
				if (((UIElement)browserControl).IsVisible)
				{
					return IsVisible;
				}
			}
			return false;
		}

		public void InvokeService<ClientServiceType>(Action<ClientServiceType> action) where ClientServiceType : BaseClientService, new()
		{
			ServiceCall<ClientServiceType> serviceCall = new ServiceCall<ClientServiceType>();
			serviceCall.Callback = action;
			serviceCall.Owner = this;
			// With no browser the call object is built but never scheduled, so the action is
			// dropped.
			if (browser != null)
			{
				UiThread.his(serviceCall.Run);
			}
		}

		public BrowserControl GetBrowser()
		{
			return browser;
		}

		public void ExecuteCommand<ServiceCommandsType>(ServiceCommandsType concreteServiceCommands) where ServiceCommandsType : CommandBase
		{
			if (browser != null)
			{
				if (!disposed)
				{
					browser.hzw(concreteServiceCommands);
				}
			}
		}

		public void NavigateToUri(Uri url)
		{
			if (browser != null)
			{
				// Dispatcher.Invoke runs synchronously on the window's thread, so Source can be
				// set from any thread while the caller waits.
				base.Dispatcher.Invoke(delegate
				{
					BrowserControl browserControl = browser;
					browserControl.Source = url;
				});
			}
			else
			{
				// Without a browser nothing is navigated or queued; only a notification carrying
				// the URL is raised.
				NotificationHub.dpw().dqb(string.Format(ResourceLookup.GetString(-697918876), url), null, false, true);
			}
		}

		public void FocusBrowser()
		{
			Focus();
		}

		public void DisposeBrowser()
		{
			// Every disposable grid child is disposed, then the browser, then the grid is emptied
			// and the field nulled, ready for SetBrowser.
			foreach (object child in ContentGrid.Children)
			{
				if (child is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			if (browser != null)
			{
				((HwndHost)browser).Dispose();
			}
			ContentGrid.Children.Clear();
			browser = null;
		}

		public virtual void HandleClosing(object sender, EventArgs e)
		{
			// Unsubscribing first makes this handler run at most once per subscription.
			Closing -= HandleClosing;
			Dispose();
		}

		public virtual void NavigateToUrl(string url)
		{
			// new Uri throws UriFormatException for relative or malformed strings.
			NavigateToUri(new Uri(url));
		}

		public virtual void NavigateWithSegments(string project, string sheetId, string viewId)
		{
			// Segments are joined as project, viewId, sheetId. Unlike NavigateToUri, nothing is
			// reported when no browser is set.
			string url = JoinUrlSegments(new string[3] { project, viewId, sheetId });
			if (browser != null)
			{
				base.Dispatcher.Invoke(delegate
				{
					BrowserControl browserControl = browser;
					browserControl.Source = new Uri(url);
				});
			}
		}

		protected string JoinUrlSegments(string[] pathChunks)
		{
			return string.Join(ResourceLookup.GetString(-697901936), pathChunks);
		}

		protected virtual void DisposeResources(bool disposing)
		{
			// Repeated calls are no-ops; with disposing false only the flag is set.
			if (!disposed)
			{
				if (disposing)
				{
					DisposeBrowser();
				}
				disposed = true;
			}
		}

		public void Dispose()
		{
			DisposeResources(true);
			GC.SuppressFinalize(this);
		}

		private sealed partial class ServiceCall<T> where T : BaseClientService, new()
		{
			/// <summary>
			/// Filled by InvokeService with the caller's action and this window.
			/// </summary>
			public Action<T> Callback;

			public BrowserWindow Owner;
		}
	}
}
