/*
 * Hosts one ScriptWebView in a grid for plugin code. ShowElement replaces existing content with a
 * new view and can navigate it. LoadSource sets the view's Source on the dispatcher thread.
 * Command registration and service requests act only when a view exists. Disposal notifies
 * subscribers from a lock-free handler list, then disposes the children.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Calbedex.Plugins.Core.RPC;

namespace PririLorExport
{
	public sealed partial class ViewerHost : UserControl, IPluginHost, IDisposable
	{
		private ScriptWebView documentView;

		protected readonly string sourceName;

		private bool disposed;

		private EventHandler disposedHandlers;

		public ViewerHost(string sourceName)
		{
			this.sourceName = sourceName;
			InitializeComponent();
		}

		public void AddDisposedHandler(EventHandler handler)
		{
			// Lock-free add: the combine-and-swap is retried until no other thread changed the
			// list between the read and the CompareExchange, so concurrent adds are not lost.
			EventHandler current = disposedHandlers;
			EventHandler previous;
			do
			{
				previous = current;
				EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
				current = Interlocked.CompareExchange(ref disposedHandlers, combined, previous);
			}
			while (current != previous);
		}

		public void RemoveDisposedHandler(EventHandler handler)
		{
			// This uses the same retry loop as the add, and removing a handler that is not in the
			// list leaves it unchanged.
			EventHandler current = disposedHandlers;
			EventHandler previous;
			do
			{
				previous = current;
				EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
				current = Interlocked.CompareExchange(ref disposedHandlers, remaining, previous);
			}
			while (current != previous);
		}

		public string GetSourceName()
		{
			return sourceName;
		}

		public void ShowElement(ProgramKind context, string name, ConnectionOptions options)
		{
			// Disposes and removes whatever the grid held, including any previous view.
			ClearContent();
			ScriptWebView view = new ScriptWebView(context, name, options.ErrorCallback, options.IsSecure);
			// The view is assigned before LoadSource runs, because LoadSource drops the navigation
			// while documentView is null.
			documentView = view;
			if (options.ServerUri != null)
			{
				LoadSource(options.ServerUri);
			}
			contentGrid.Children.Add(documentView);
		}

		public void RunServiceAction<ClientServiceType>(Action<ClientServiceType> action) where ClientServiceType : Calbedex.Plugins.Core.Shared.Services.BaseClientService, new()
		{
			ServiceRequest<ClientServiceType> request = new ServiceRequest<ClientServiceType>();
			request.Callback = action;
			request.Owner = this;
			if (documentView != null)
			{
				// The request starts only when a view is present and is otherwise dropped.
				ThreadingHelper.RunOnNewThread(new Action(request.Run));
			}
		}

		public bool IsElementVisible()
		{
			// True only when a view exists, the view is visible and this host is visible.
			if (documentView == null)
			{
				return false;
			}
			if (!documentView.IsVisible)
			{
				return false;
			}
			return IsVisible;
		}

		public ScriptWebView GetCurrentElement()
		{
			return documentView;
		}

		public void ExecuteCommand<ServiceCommandsType>(ServiceCommandsType commands) where ServiceCommandsType : ServiceCommands
		{
			if (documentView != null && !disposed)
			{
				documentView.RegisterCommands<ServiceCommandsType>(commands);
			}
		}

		public void LoadSource(Uri uri)
		{
			SourceApplier applier = new SourceApplier();
			applier.owner = this;
			applier.sourceUri = uri;
			if (documentView != null)
			{
				// Invoke runs the assignment synchronously on the control's UI thread, so a caller
				// on a worker thread blocks until Source is set.
				Dispatcher.Invoke(new Action(applier.ApplySource));
				return;
			}
			Logger.LogError(string.Format("The url navigation is ignored becouse it's control is not initialized. Url: {0}", applier.sourceUri), null);
		}

		public void FocusViewer()
		{
			Focus();
		}

		public void ClearContent()
		{
			foreach (object child in contentGrid.Children)
			{
				IDisposable disposable = child as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			contentGrid.Children.Clear();
		}

		public void NavigateTo(EntityId id, string prefix, string suffix)
		{
			string idText = id.ToString();
			string path = JoinPath(new string[3] { prefix, idText, suffix ?? "0" });
			LoadSource(new Uri(path));
		}

		private string JoinPath(string[] parts)
		{
			return string.Join("/", parts);
		}

		protected void ReleaseResources(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					try
					{
						// Exceptions from subscribers are swallowed so that ClearContent and
						// setting the flag still happen.
						disposedHandlers?.Invoke(this, EventArgs.Empty);
					}
					catch
					{
					}
					ClearContent();
				}
				disposed = true;
			}
		}

		public void Dispose()
		{
			ReleaseResources(true);
			GC.SuppressFinalize(this);
		}

		private sealed class SourceApplier
		{
			public ViewerHost owner;

			public Uri sourceUri;

			internal void ApplySource()
			{
				owner.documentView.Source = sourceUri;
			}
		}

		private sealed partial class ServiceRequest<TClientService> where TClientService : Calbedex.Plugins.Core.Shared.Services.BaseClientService, new()
		{
			public Action<TClientService> Callback;

			public ViewerHost Owner;
		}
	}
}
