/*
 * Adapts the web-view message service to desktop dialogs. Message and confirm boxes are forwarded
 * to MessageBoxHelper2, and plain icon boxes go to MessageBoxHelper, with the service enums mapped
 * to the WPF MessageBox enums in both directions. A single child window is tracked through a weak
 * reference. OpenSession either reuses that window or creates a new one through the dialog service
 * and waits briefly for it. CloseSession, Reset and SetBusy act only on that window and do nothing
 * when it is gone.
 */
using System;
using System.Threading;
using System.Windows;
using TalbeZa.Core.SharedCommands.MessageBoxCommands;

public sealed class MessageBoxHost : IWebViewMessageService
{
	/// <summary>
	/// Fallback widths, caption and tooltip used when a MessageButton leaves them unset.
	/// </summary>
	private static readonly int DefaultMaxWidth = 400;
	private static readonly int DefaultMinWidth = 200;
	private static readonly string DefaultCaption = StringPool.GetString(744419802);
	private static readonly string DefaultTooltip = StringPool.GetString(744401562);

	/// <summary>
	/// Guards ShowConfirmBox against re-entry while a box from this host is being shown.
	/// </summary>
	private bool isShowing;
	private nint ownerHandle;
	private readonly IDialogService dialogService;
	/// <summary>
	/// Held weakly so that a window which has been closed and collected is not kept alive by the
	/// host.
	/// </summary>
	private WeakReference<Login.ChildWindow>? window;

	public MessageBoxHost()
	{
		this.dialogService = new UiDispatcher();
		this.ownerHandle = IntPtr.Zero;
	}

	public void RunWithProgress(string name, Func<string, object[], string> formatter, Action<Action> dispatcher)
	{
		// The window factory ignores the name it receives and always creates a ToolWindow.
		MessageBoxHelper2.Initialize(name, (string windowName) => ToolWindow.CreateWindow(), formatter, dispatcher, true);
	}

	public void Dismiss()
	{
		IDialogService view = this.dialogService;
		if (view == null)
		{
			return;
		}

		view.Dismiss();
	}

	public void SetOwnerHandle(nint handle)
	{
		this.ownerHandle = handle;
	}

	public void ShowMessageBox(string title, string text, MessageBoxIcon icon, Action action, params MessageBoxButtonAction[] buttons)
	{
		MessageBoxHelper2.ShowMessageBox(title, text, icon, action, buttons);
	}

	public void ShowMessageBox(MessageButton button)
	{
		// Each unset property of the button falls back to a default. With no items, a single OK
		// button is supplied whose label comes from the AppInfo call.
		MessageBoxHelper2.QueueMessageBox(button.GetCaption() ?? MessageBoxHost.DefaultCaption, button.GetTooltip() ?? MessageBoxHost.DefaultTooltip, button.GetHint(), button.GetRole(), button.GetMaxWidth() ?? MessageBoxHost.DefaultMaxWidth, button.GetMinWidth() ?? MessageBoxHost.DefaultMinWidth, button.GetOnClick(), button.GetItems() ?? new MessageBoxButtonAction[]
		{
			new MessageBoxButtonAction
			{
				Label = CommandFactory.AppInfo.__n491ece08d252976eeff24f75(),
				Kind = MessageBoxButtonType.OK
			}
		});
	}

	public void ShowConfirmBox(string title, string text, MessageBoxIcon icon, Action action, params MessageBoxButtonAction[] buttons)
	{
		// A nested call made while a box is already showing logs an error and returns without
		// showing anything.
		if (this.isShowing)
		{
			Logger.LogError(StringPool.GetString(744398601), null);
			return;
		}

		this.isShowing = true;
		try
		{
			this.ShowMessageBox(title, text, icon, action, buttons);
		}
		finally
		{
			// Cleared in finally so that an exception from showing the box does not block every
			// later confirm box.
			this.isShowing = false;
		}
	}

	public MessageBoxChoice? PromptResult(string title, string text, string detail, string yes, string no)
	{
		return MessageBoxHelper2.ShowChoiceDialog(title, text, detail, yes, no);
	}

	public DialogResult ShowIconMessage(string title, string text, DialogButtons buttons, AlertIcon icon)
	{
		return MessageBoxHost.ToDialogResult(MessageBoxHelper.Show(title, text, MessageBoxHost.ToMessageBoxButton(buttons), MessageBoxHost.ToMessageBoxImage(icon)));
	}

	private static MessageBoxButton ToMessageBoxButton(DialogButtons buttons)
	{
		switch (buttons)
		{
		case DialogButtons.OK:
			return MessageBoxButton.OK;
		case DialogButtons.OKCancel:
			return MessageBoxButton.OKCancel;
		case DialogButtons.YesNoCancel:
			return MessageBoxButton.YesNoCancel;
		case DialogButtons.YesNo:
			return MessageBoxButton.YesNo;
		default:
			throw new ArgumentOutOfRangeException(StringPool.GetString(744397972), buttons, string.Format(StringPool.GetString(744397963), buttons));
		}
	}

	private static MessageBoxImage ToMessageBoxImage(AlertIcon icon)
	{
		// The split on Error depends on the enum ordering. Only None, Error, Question, Exclamation
		// and Asterisk map to an image; any other value throws.
		if (icon <= AlertIcon.Error)
		{
			if (icon == AlertIcon.None)
			{
				return MessageBoxImage.None;
			}
			if (icon == AlertIcon.Error)
			{
				// Error maps to the WPF Hand image.
				return MessageBoxImage.Hand;
			}
		}
		else
		{
			switch (icon)
			{
			case AlertIcon.Question:
				return MessageBoxImage.Question;
			case AlertIcon.Exclamation:
				return MessageBoxImage.Exclamation;
			case AlertIcon.Asterisk:
				return MessageBoxImage.Asterisk;
			}
		}

		throw new ArgumentOutOfRangeException(StringPool.GetString(744398016), icon, string.Format(StringPool.GetString(744398071), icon));
	}

	private static DialogResult ToDialogResult(MessageBoxResult messageBoxResult)
	{
		switch (messageBoxResult)
		{
		case MessageBoxResult.None:
			return DialogResult.None;
		case MessageBoxResult.OK:
			return DialogResult.OK;
		case MessageBoxResult.Cancel:
			return DialogResult.Cancel;
		case MessageBoxResult.Yes:
			return DialogResult.Yes;
		case MessageBoxResult.No:
			return DialogResult.No;
		}

		// Only the five results handled above map to a DialogResult; any other result throws.
		throw new ArgumentOutOfRangeException(StringPool.GetString(744398123), messageBoxResult, null);
	}

	public ISessionHandle OpenSession(CommandFactory.Message message)
	{
		if (this.window != null)
		{
			// A live window is reused only if sme() returns true. Otherwise the reference is
			// dropped and a new window is created.
			if (this.window.TryGetTarget(out var existing))
			{
				if (existing == null || !existing.sme())
				{
					this.window = null;
				}
				else
				{
					existing.EndSession(message);
					return existing;
				}
			}
		}

		Login.ChildWindow? created = null;
		ManualResetEventSlim completed = new ManualResetEventSlim();
		// Creation runs inside the callback given to the dialog service, and any exception there
		// is swallowed. The event is set in finally so the wait below always ends.
		this.dialogService.ShowWarning(StringPool.GetString(744398174), delegate
		{
			try
			{
				created = new Login.ChildWindow();
				created.EndSession(message);
				created.Show();
			}
			catch
			{
			}
			finally
			{
				completed.Set();
			}
		});
		// The wait is capped at two seconds. If creation failed or has not finished by then,
		// created is still null, nothing is recorded and null is returned.
		completed.Wait(TimeSpan.FromSeconds(2.0));
		if (created != null)
		{
			this.window = new WeakReference<Login.ChildWindow>(created);
		}

		return created;
	}

	public void CloseSession(CommandFactory.Message message)
	{
		if (this.window != null && this.window.TryGetTarget(out var existing))
		{
			existing.EndSession(message);
		}
	}

	public void Reset()
	{
		if (this.window != null && this.window.TryGetTarget(out var existing))
		{
			existing.Reset();
			// The reference is cleared after the reset, so the next OpenSession creates a fresh
			// window.
			this.window = null;
		}
	}

	public void SetBusy(bool busy, bool force = false)
	{
		if (this.window != null && this.window.TryGetTarget(out var existing))
		{
			existing.SetBusy(busy, force);
		}
	}
}
