/*
 * A WPF window that holds one DocumentView in contentGrid and passes navigation, service callbacks
 * and command registration on to it. The title is built from the program type, localized text, the
 * plugin version and the plugin id. Closing runs three handlers in the order they are attached
 * here: HandleClosing may cancel the close, DisposeOnClose disposes the window when the close is
 * not cancelled, and a final handler raises the finished event. Subscribers to finished are added
 * and removed through a lock-free compare-exchange loop.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;

namespace PririLorExport
{
	public partial class PluginWindow : Window, IPluginHost, IDisposable
	{
		public PluginWindow(string id, int height, int width, string pluginId, int minHeight = 0, int minWidth = 0, bool askConfirmationToClose = false)
		{
			string text = string.IsNullOrWhiteSpace(ValidationState.GetProgramType().ToString()) ? string.Empty : ValidationState.GetProgramType().ToString();
			// The version is wrapped in brackets with a leading space, so "2.1" becomes " [2.1]",
			// and a blank version adds nothing.
			string str = string.IsNullOrWhiteSpace(ValidationState.GetPluginVersionString()) ? string.Empty : (" [" + ValidationState.GetPluginVersionString() + "]");

			this.contentId = id;
			base.Title = "Calbedex Cloud - " + text + Localizer.GetString(-587922449) + str + " - " + pluginId;
			base.Height = (double)height;
			base.Width = (double)width;
			base.MinHeight = (double)minHeight;
			base.MinWidth = (double)minWidth;
			this.askConfirmationToClose = askConfirmationToClose;
			// HandleClosing must be attached before DisposeOnClose so that Cancel is already set
			// when DisposeOnClose reads it; otherwise a cancelled close would still dispose the
			// view.
			this.Closing += new System.ComponentModel.CancelEventHandler(this.HandleClosing);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DisposeOnClose);
			WindowHelpers.Initialize(this, "Views/Window.xaml");
			base.Icon = ImageLoader.Load("cyanIcon.ico");

			// Copying finished to a local first means a concurrent RemoveFinished cannot null it
			// between the check and the call. Exceptions thrown by subscribers are swallowed, so
			// the close still goes ahead.
			this.Closing += delegate(object sender, System.ComponentModel.CancelEventArgs e)
			{
				if (e.Cancel)
				{
					return;
				}
				try
				{
					EventHandler eventHandler = this.finished;
					if (eventHandler == null)
					{
						return;
					}
					eventHandler(this, EventArgs.Empty);
				}
				catch
				{
				}
			};
		}

		public void AddFinished(EventHandler handler)
		{
			EventHandler eventHandler = this.finished;
			EventHandler eventHandler2;
			// If another thread changed finished between the read and the swap, CompareExchange
			// returns the newer value, and the loop retries by combining against that value.
			do
			{
				eventHandler2 = eventHandler;
				EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
				eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.finished, value, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public void RemoveFinished(EventHandler handler)
		{
			EventHandler eventHandler = this.finished;
			EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
				eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.finished, value, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public void HandleClosing(object sender, System.ComponentModel.CancelEventArgs args)
		{
			args.Cancel = !this.CanClose();
		}

		/// <summary>
		/// When confirmation is required, the window closes only after ConfirmClose has been
		/// called. closeConfirmed is never reset afterwards.
		/// </summary>
		public bool CanClose()
		{
			if (!this.askConfirmationToClose)
			{
				return true;
			}
			return this.closeConfirmed;
		}

		public string GetContentId()
		{
			return this.contentId;
		}

		public void ConfirmClose()
		{
			this.closeConfirmed = true;
		}

		public void LoadHost(PluginContext service, string content, LaunchOptions windowSettings)
		{
			// Replaces any loaded view and navigates only when ServerUri is set.
			DocumentView view = new DocumentView(service, content, windowSettings.ErrorCallback, windowSettings.IsSecure);
			this.SetHost(view);
			if (windowSettings.ServerUri != null)
			{
				this.NavigateTo(windowSettings.ServerUri);
			}
		}

		public void SetHost(DocumentView webView)
		{
			this.ClearHost();
			this.host = webView;
			// host is assigned even when the guard fails; the view is added to the grid only when
			// the check passes.
			if (Guards.CheckNotNull(webView, "GridMain"))
			{
				this.contentGrid.Children.Add(webView);
			}
		}

		public bool IsHostVisible()
		{
			return this.host != null && this.host.IsVisible && this.IsVisible;
		}

		public void UseService<ClientServiceType>(Action<ClientServiceType> actionToInvoke) where ClientServiceType : Calbedex.Plugins.Core.Shared.Services.BaseClientService, new()
		{
			PluginWindow.ServiceCallbackState<ClientServiceType> state = new PluginWindow.ServiceCallbackState<ClientServiceType>();
			state.Callback = actionToInvoke;
			state.owner = this;
			// With no view loaded, the callback is dropped without notice. The state object
			// carries the callback and owner onto the new thread.
			if (this.host != null)
			{
				ThreadingHelper.RunOnNewThread(new Action(state.InvokeCallback));
			}
		}

		public DocumentView GetHost()
		{
			return this.host;
		}

		public void SendCommands<ServiceCommandsType>(ServiceCommandsType commands) where ServiceCommandsType : IServiceCommands
		{
			// Commands sent after disposal or before a view exists are ignored.
			if (this.host == null || this.disposed)
			{
				return;
			}
			this.host.TryRegisterCommands<ServiceCommandsType>(commands);
		}

		public void NavigateTo(Uri url)
		{
			PluginWindow.UriUpdater updater = new PluginWindow.UriUpdater();
			updater.owner = this;
			updater.sourceUri = url;
			if (this.host != null)
			{
				// Dispatcher.Invoke is synchronous, so the caller waits until the source is set on
				// the UI thread.
				base.Dispatcher.Invoke(new Action(updater.SetSourceUri));
				return;
			}
			Logger.LogError(string.Format("The webview is null. So loading shouldn't occur. URL = {0}", updater.sourceUri), null);
		}

		public void SetFocus()
		{
			base.Focus();
		}

		public void ClearHost()
		{
			// Every disposable child is disposed, then the host reference as well, before the grid
			// is emptied.
			foreach (object obj in this.contentGrid.Children)
			{
				IDisposable disposable = obj as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			DocumentView view = this.host;
			if (view != null)
			{
				view.Dispose();
			}
			this.contentGrid.Children.Clear();
			this.host = null;
		}

		public virtual void DisposeOnClose(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (e.Cancel)
			{
				return;
			}
			// Unsubscribing first keeps a later Closing event from disposing the window a second
			// time.
			this.Closing -= this.DisposeOnClose;
			this.Dispose();
		}

		public virtual void Navigate(string url)
		{
			this.NavigateTo(new Uri(url));
		}

		public virtual void ReportStatus(string baseUrl, string path, string queryParameters)
		{
			PluginWindow.UriStringUpdater updater = new PluginWindow.UriStringUpdater();
			updater.owner = this;
			updater.sourceUri = this.JoinStrings(new string[] { baseUrl, queryParameters, path });
			if (this.host != null)
			{
				base.Dispatcher.Invoke(new Action(updater.UpdateSource));
			}
		}

		protected string JoinStrings(string[] parts)
		{
			string text = "/";
			string[] parts2 = parts;
			return string.Join(text, parts2);
		}

		/// <summary>
		/// The disposed flag makes repeat calls do nothing. With disposing false, ClearHost is
		/// skipped but the window is still marked disposed.
		/// </summary>
		protected virtual void ReleaseResources(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				this.ClearHost();
			}
			this.disposed = true;
		}

		public void Dispose()
		{
			this.ReleaseResources(true);
			GC.SuppressFinalize(this);
		}

		private DocumentView host;
		private bool disposed;
		private bool closeConfirmed;
		private readonly bool askConfirmationToClose;
		protected readonly string contentId;
		private EventHandler finished;

		private sealed class UriStringUpdater
		{
			/// <summary>
			/// The string is parsed on the UI thread, so a malformed URL throws there, and Invoke
			/// passes the exception back to the caller. owner.host is read when the method runs,
			/// not when the object is built.
			/// </summary>
			internal void UpdateSource()
			{
				this.owner.host.Source = new Uri(this.sourceUri);
			}

			public PluginWindow owner;

			public string sourceUri;
		}

		private sealed class UriUpdater
		{
			internal void SetSourceUri()
			{
				this.owner.host.Source = this.sourceUri;
			}

			public PluginWindow owner;

			public Uri sourceUri;
		}

		private sealed partial class ServiceCallbackState<ClientServiceType> where ClientServiceType : Calbedex.Plugins.Core.Shared.Services.BaseClientService, new()
		{
			/// <summary>
			/// Holds the callback and owner together for the thread started in UseService.
			/// </summary>
			public Action<ClientServiceType> Callback;

			public PluginWindow owner;
		}
	}
}
