using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using TalbeZa.Core.SharedCommands;

/// <summary>
/// Shows the window that holds an HTML-based message box.<br/>
/// Must be initialized through <see cref="Initialize"/> before any message box is shown.
/// </summary>
public static class MessageBoxHost
{
	private static bool _isInitialized;
	private static string _htmlRoot;
	private static Func<string, object[], string> _textFormatter;
	private static int _messageBoxWindowWidth = 400;
	private static int _messageBoxWindowHeight = 180;
	private static Func<string, IDialogWindow> _windowFactory = null;
	private static Action<Action> _dispatcherInvoker = action => Application.Current.Dispatcher.Invoke(action);
	private static bool _shouldNavigateHtml = true;

	/// <summary>
	/// Returns whether <see cref="Initialize"/> has been called.
	/// </summary>
	public static bool IsInitialized()
	{
		return _isInitialized;
	}

	private static void SetInitialized(bool isInitialized)
	{
		_isInitialized = isInitialized;
	}

	/// <summary>
	/// Sets the HTML root, the window factory, the text formatter and the dispatcher used for all message boxes.
	/// </summary>
	/// <param name="htmlRoot">Root path of the HTML content</param>
	/// <param name="windowFactory">Creates a dialog window for a given title</param>
	/// <param name="textFormatter">Formats button texts; identity when <see langword="null"/></param>
	/// <param name="dispatcherInvoker">Runs an action on the UI thread; application dispatcher when <see langword="null"/></param>
	/// <param name="shouldNavigateHtml">When <see langword="true"/> new windows navigate to the message box page</param>
	public static void Initialize(
		string htmlRoot,
		Func<string, IDialogWindow> windowFactory,
		Func<string, object[], string> textFormatter,
		Action<Action> dispatcherInvoker,
		bool shouldNavigateHtml)
	{
		_htmlRoot = htmlRoot;
		_windowFactory = windowFactory;
		_textFormatter = textFormatter ?? ((text, args) => text); // default identity function
		_dispatcherInvoker = dispatcherInvoker ?? (action => Application.Current.Dispatcher.Invoke(action));
		_shouldNavigateHtml = shouldNavigateHtml;
		SetInitialized(true);
	}

	private static IDialogWindow CreateWindow(string title, int windowWidth, int windowHeight, Action onClosed)
	{
		if (!IsInitialized())
		{
			throw new Exception(ResourceStrings.LookupString(-337271472));
		}

		IDialogWindow window = _windowFactory(title);
		window.Height = windowHeight;
		window.SizeToContent = SizeToContent.Height;
		window.Width = windowWidth;

		if (_shouldNavigateHtml)
		{
			string htmlPath = _htmlRoot + ResourceStrings.LookupString(-337271419);
			window.GetHost().Source = new Uri(htmlPath);
		}

		CancelEventHandler closingHandler = null;
		closingHandler = (sender, e) =>
		{
			closingHandler -= closingHandler;
			if (onClosed != null)
			{
				Window closingWindow = sender as Window;
				if (closingWindow != null && !closingWindow.DialogResult.HasValue)
				{
					onClosed();
				}
			}
		};
		window.Closing += closingHandler;
		return window;
	}

	public static void ShowMessageBox(
		string headerText,
		string bodyText,
		MessageBoxCommands.MessageBoxIcon iconType,
		Action onCancel,
		MessageBoxCommands.MessageBoxButtonSpec[] componentButtons
	)
	{
		ShowMessageBox(
			string.Empty,
			headerText,
			bodyText,
			iconType,
			onCancel,
			componentButtons
		);
	}

	public static void ShowMessageBox(
		string title,
		string headerText,
		string bodyText,
		MessageBoxCommands.MessageBoxIcon iconType,
		Action onCancel,
		MessageBoxCommands.MessageBoxButtonSpec[] componentButtons
	)
	{
		ShowMessageBoxWithSize(
			title,
			headerText,
			bodyText,
			iconType,
			_messageBoxWindowWidth,
			_messageBoxWindowHeight,
			onCancel,
			componentButtons
		);
	}

	/// <summary>
	/// Shows a Yes-No message box with the default button texts.
	/// </summary>
	/// <returns>The selection, or <see langword="null"/> if the box was closed without a selection.</returns>
	public static MessageBoxCommands.ButtonResult? ShowConfirm(
		string title,
		string headerText,
		string bodyText
	)
	{
		return ShowDialog(
			title,
			headerText,
			bodyText,
			ResourceStrings.LookupString(-337353974),
			ResourceStrings.LookupString(-337353860)
		);
	}

	/// <summary>
	/// Shows a Yes-No message box.
	/// </summary>
	/// <returns>The selection, or <see langword="null"/> if the box was closed without a selection.</returns>
	public static MessageBoxCommands.ButtonResult? ShowDialog(
		string title,
		string headerText,
		string bodyText,
		string noButtonText,
		string yesButtonText
	)
	{
		MessageBoxCommands.ButtonResult? result = null;

		var componentButtons = new MessageBoxCommands.MessageBoxButtonSpec[2];
		componentButtons[0] = new MessageBoxCommands.MessageBoxButtonSpec
		{
			ButtonType2 = MessageBoxCommands.ButtonType2.Primary,
			Callback = () => result = MessageBoxCommands.ButtonResult.Yes,
			Text = _textFormatter(yesButtonText, new object[0])
		};
		componentButtons[1] = new MessageBoxCommands.MessageBoxButtonSpec
		{
			ButtonType2 = MessageBoxCommands.ButtonType2.Secondary,
			Callback = () => result = MessageBoxCommands.ButtonResult.No,
			Text = _textFormatter(noButtonText, new object[0])
		};

		ShowMessageBox(
			title,
			headerText,
			bodyText,
			MessageBoxCommands.MessageBoxIcon.Question,
			() => result = null,
			componentButtons
		);

		return result;
	}

	public static void ShowMessageBoxWithSize(
		string title,
		string headerText,
		string bodyText,
		MessageBoxCommands.MessageBoxIcon iconType,
		int windowWidth,
		int windowHeight,
		Action onCancel,
		MessageBoxCommands.MessageBoxButtonSpec[] componentButtons
	)
	{
		_dispatcherInvoker(() =>
		{
			IDialogWindow window = CreateWindow(title, windowWidth, windowHeight, onCancel);
			var commands = new MessageBoxCommands();
			var buttonActions = new Dictionary<int, Action>();
			var buttonInfos = new List<MessageBoxCommands.MessageBoxComponentButtonInfo>();
			int buttonId = 1;

			foreach (MessageBoxCommands.MessageBoxButtonSpec button in componentButtons)
			{
				buttonInfos.Add(new MessageBoxCommands.MessageBoxComponentButtonInfo
				{
					ButtonID = buttonId,
					ButtonText = button.Text,
					ButtonType = button.ButtonType2
				});
				buttonActions.Add(buttonId, button.Callback);
				buttonId++;
			}

			commands.MessageBoxInfo = new MessageBoxCommands.MessageBoxComponentInfo
			{
				MessageBoxButtonInfos = buttonInfos,
				MessageBoxHeaderText = headerText,
				MessageBoxBodyText = bodyText,
				MessageBoxIconType = iconType
			};
			commands.OnMessageBoxButtonClickAction = clickedButtonId => _dispatcherInvoker(() =>
			{
				window.DialogResult = true;
				window.Close();
				Action buttonAction = buttonActions[clickedButtonId];
				if (buttonAction != null)
				{
					buttonAction();
				}
			});

			window.GetHost().RegisterCommands<MessageBoxCommands>(commands);
			window.ShowDialog();
		});
	}
}
