using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
namespace TeklaStructuresPlugin {
	/// <summary>
	/// Interaction logic for MessageWindow class.
	/// </summary>
	public sealed partial class MessageWindow : Window, IStatusWindow, IDisposable {
		private bool disposed;
		private bool closed;
		private bool hasOwner;

		public MessageWindow(IntPtr owner) {						

			//set the size of window
			this.Width = 500;
			this.MinWidth = 500;
			this.MaxWidth = 500;
			this.Height = 200;
			this.MinHeight = 200;
			this.MaxHeight = 200;

			this.WindowStyle = WindowStyle.None;
			this.ResizeMode = ResizeMode.NoResize;
			this.Topmost = false;
			this.ShowInTaskbar = true;

			if (owner != IntPtr.Zero) {
				this.SetOwner(owner);
			}

			// handle if owner window is null
			this.WindowStartupLocation = this.hasOwner ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;

			// load the layout
			ComponentLoader.Load(this, ResourceStrings.Get(-905625518));


			this.iconImage.Source = ImageLoader.Load(ResourceStrings.Get(-905622055));
		}

		protected override void OnSourceInitialized(EventArgs e) {
			base.OnSourceInitialized(e);
			WindowStyler.Apply(this);
		}

		/// <summary>
		/// Set the text for label.
		/// </summary>
		/// <param name="status">the status.</param>
		public void ShowMessage(StatusSource status) {
			this.SetText(status.GetText());
		}		
		
		/// <summary>
		/// Set the text for label.
		/// </summary>
		/// <param name="text">the text.</param>
		public void ShowMessage(string text) {
			this.SetText(text);
		}

		private void SetText(String text) {
			MessageUpdate update = new MessageUpdate();
			update.Owner = this;
			update.Message = text;
			if (false == this.CanUpdate()) return;
				try {
					if (!this.Dispatcher.CheckAccess()) this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(update.UpdateText)); else this.messageText.Text = update.Message;
				} catch {
				}
		}
		/// <summary>
		/// Close the dialog.
		/// </summary>
		public void CloseSafely() {
			if (false == this.CanUpdate()) return;
				try {
					if (!this.Dispatcher.CheckAccess()) this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => this.Close())); else this.Close();
				} catch {
				}
		}
		/// <summary>
		/// On closed.
		/// </summary>
		/// <param name="e">EventArgs event data</param>
		protected override void OnClosed(EventArgs e) {
			this.closed = true;
			base.OnClosed(e);
		}

		/// <summary>
		/// Show or hide.
		/// </summary>
		/// <param name="visible">if true show else hide</param>
		public void SetVisible(Boolean visible) {
			VisibilityChange change = new VisibilityChange();
			change.Window = this;
			change.Visible = visible;
			if (false == this.CanUpdate()) return;
			if (!this.Dispatcher.CheckAccess()) {
				this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(change.ApplyVisible));
				return;
			}
			this.ApplyVisibility(change.Visible);
		}
		
		private void ApplyVisibility(bool visible) {
			if (this.Visibility == Visibility.Visible & visible || this.Visibility != Visibility.Visible && !visible) return; this.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
		}
		/// <summary>
		/// Check if the UI can still be updated.
		/// </summary>
		/// <returns>True if the window is open and its dispatcher is running.</returns>
		public bool CanUpdate() {
			// check closed
			if(this.closed) {
				return false;
			}
			// check if dispatcher is ok
			if(this.Dispatcher == null) {
				return false;
			}
			if(this.Dispatcher.HasShutdownStarted) {
				return false;
			}
			if(this.Dispatcher.HasShutdownFinished) {
				return false;
			}
			return true;
		}

		private void AttachOwner(IntPtr owner) {
			try {
				if(!base.IsLoaded) {
					// attach to owner
					new WindowInteropHelper(this) {
						Owner = owner
					};
					this.hasOwner = true;
				}
			} catch (Exception) {
			}
		}
		/// <summary>
		/// Attach to owner.
		/// </summary>
		/// <param name="owner">Owner's window handle</param>
		public void SetOwner(IntPtr owner) {
			OwnerAttach attach = new OwnerAttach();
			attach.Owner = this;			
			attach.Handle = owner;
			if(attach.Handle == IntPtr.Zero) {
				return;
			}

			if(!(this.Dispatcher?.CheckAccess() ?? false)) {
				if(this.Dispatcher != null && !this.Dispatcher.HasShutdownStarted &&!this.Dispatcher.HasShutdownFinished) this.Dispatcher.Invoke(new Action(attach.AttachToOwner));
				return;
			}

			this.AttachOwner(attach.Handle);
		}
		
		protected void Dispose3(bool disposing) {
			if (this.disposed) return;
			
			if (disposing) this.CloseSafely();
			this.disposed = true;
		}
		/// <summary>Release resources</summary>
		public void Dispose() {
			this.Dispose3(true);
			GC.SuppressFinalize(this);
		}		

		private sealed class MessageUpdate {
			public MessageWindow Owner;
			public string Message;
			internal void UpdateText() {
				this.Owner.messageText.Text = this.Message + ResourceStrings.Get(-905625512);
			}
		}
		private sealed class OwnerAttach {
			public MessageWindow Owner;
			public IntPtr Handle;
			internal void AttachToOwner() {
				this.Owner.AttachOwner(this.Handle);
			}
		}
		private sealed class VisibilityChange {
			public MessageWindow Window;
			public bool Visible;
			internal void ApplyVisible() {
				this.Window.ApplyVisibility(this.Visible);
			}
		}
	}
}
