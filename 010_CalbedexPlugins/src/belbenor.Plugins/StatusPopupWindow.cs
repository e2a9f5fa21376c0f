using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using a;

namespace a;

public sealed class StatusPopupWindow : Window, IPopupView, IDisposable, IComponentConnector
{
	private bool disposed;

	private bool closed;

	private bool hasOwner;

	internal Image iconImage;

	internal TextBlock messageText;

	private bool contentLoaded;

	public StatusPopupWindow(IntPtr ownerHandle)
	{
		base.Width = 500.0;
		base.MinWidth = 500.0;
		base.MaxWidth = 500.0;
		base.Height = 200.0;
		base.MinHeight = 200.0;
		base.MaxHeight = 200.0;
		base.WindowStyle = WindowStyle.None;
		base.ResizeMode = ResizeMode.NoResize;
		base.Topmost = false;
		base.ShowInTaskbar = true;
		if (ownerHandle != IntPtr.Zero)
		{
			AttachOwner(ownerHandle);
		}
		WindowStartupLocation = ((!hasOwner) ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner);
		WindowHelper.LoadViewComponent(this, ResourceStrings.GetString(2016804679));
		iconImage.Source = ImageLoader.Load(ResourceStrings.GetString(2016801484));
	}

	protected override void OnSourceInitialized(EventArgs e)
	{
		base.OnSourceInitialized(e);
		WindowStyler.Apply(this);
	}

	public void SetMessage(MessageCatalog.FormattedMessage message)
	{
		UpdateMessage(message.GetText());
	}

	public void SetMessage(string message)
	{
		UpdateMessage(message);
	}

	private void UpdateMessage(string message)
	{
		if (!CanUpdate())
		{
			return;
		}
		try
		{
			if (!base.Dispatcher.CheckAccess())
			{
				base.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)delegate
				{
					messageText.Text = message + ResourceStrings.GetString(2016804685);
				});
			}
			else
			{
				messageText.Text = message;
			}
		}
		catch
		{
		}
	}

	public void ClosePopup()
	{
		if (!CanUpdate())
		{
			return;
		}
		try
		{
			if (!base.Dispatcher.CheckAccess())
			{
				base.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)delegate
				{
					Close();
				});
			}
			else
			{
				Close();
			}
		}
		catch
		{
		}
	}

	protected override void OnClosed(EventArgs e)
	{
		closed = true;
		base.OnClosed(e);
	}

	public void SetVisible(bool visible)
	{
		if (!CanUpdate())
		{
			return;
		}
		if (!base.Dispatcher.CheckAccess())
		{
			base.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)delegate
			{
				ApplyVisibility(visible);
			});
		}
		else
		{
			ApplyVisibility(visible);
		}
	}

	private void ApplyVisibility(bool visible)
	{
		if ((base.Visibility == Visibility.Visible && visible) || (base.Visibility != Visibility.Visible && !visible))
		{
			return;
		}
		base.Visibility = (visible ? Visibility.Visible : Visibility.Collapsed);
	}

	public bool CanUpdate()
	{
		if (closed)
		{
			return false;
		}
		if (base.Dispatcher == null)
		{
			return false;
		}
		if (base.Dispatcher.HasShutdownStarted || base.Dispatcher.HasShutdownFinished)
		{
			return false;
		}
		return true;
	}

	private void SetOwner(IntPtr ownerHandle)
	{
		try
		{
			if (!IsLoaded)
			{
				new System.Windows.Interop.WindowInteropHelper(this)
				{
					Owner = ownerHandle
				};
				hasOwner = true;
			}
		}
		catch (Exception)
		{
		}
	}

	public void AttachOwner(IntPtr ownerHandle)
	{
		if (!(ownerHandle == IntPtr.Zero))
		{
			if (Dispatcher?.CheckAccess() != true)
			{
				if (Dispatcher != null && !Dispatcher.HasShutdownStarted && !Dispatcher.HasShutdownFinished)
				{
					base.Dispatcher.Invoke(delegate
					{
						SetOwner(ownerHandle);
					});
				}
			}
			else
			{
				SetOwner(ownerHandle);
			}
		}
	}

	protected void Dispose2(bool disposing)
	{
		if (!disposed)
		{
			if (disposing)
			{
				ClosePopup();
			}
			disposed = true;
		}
	}

	public void Dispose()
	{
		Dispose2(true);
		GC.SuppressFinalize(this);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public void InitializeComponent()
	{
		if (!contentLoaded)
		{
			contentLoaded = true;
			Uri resourceLocator = new Uri(ResourceStrings.GetString(2016804716), UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocator);
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void IComponentConnector.Connect(int connectionId, object target)
	{
		switch (connectionId)
		{
		case 1:
			iconImage = (Image)target;
			break;
		case 2:
			messageText = (TextBlock)target;
			break;
		default:
			contentLoaded = true;
			break;
		}
	}
}
