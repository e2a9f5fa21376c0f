/*
 * Routes message boxes, confirmations and notices through one static dialog host, which is a null
 * host until SetSession supplies a real one. Initialize wires the view's status and close handlers
 * once and registers a translator on the current host using the session's id token. A status
 * change registers it again, and closing the view closes the host and clears the wiring flag. A
 * host set by SetSession after Initialize gets no translator until the next status change. Each
 * display call runs inside a ProfilingScope that is disposed when the host returns.
 */
using System;
using System.Windows.Forms;
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;
using BoxIcon = TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon;

internal sealed class MessageBoxHelper
{
    private static IDialogHost _commandsService = new NullMessageBoxHost();
    private static bool _handlersWired = false;

    public static void Initialize(IUploadSessionView view)
    {
        // Prevents a second subscription; the flag is cleared only in closeHost, so a later
        // Initialize can wire handlers again.
        if (_handlersWired)
        {
            return;
        }
        _handlersWired = true;

        registerTranslator(view.GetSessionOptions().GetIdToken());

        view.AddStatusHandler(OnContextChanged);
        view.AddViewChangedHandler(OnViewClosed);
    }

    private static void OnContextChanged(object sender, ContextEventArgs eventArgs)
    {
        registerTranslator(eventArgs.GetIdToken());
    }

    private static void OnViewClosed(object sender, EventArgs eventArgs)
    {
        closeHost();
    }

    private static void closeHost()
    {
        _commandsService.CloseDialog();
        // Cleared after closing so the next view can run Initialize again.
        _handlersWired = false;
    }

    public static void SetSession(IDialogHost host)
    {
        // The host is replaced only when the guard reports it non-null; otherwise the current host
        // stays.
        if (Guards.CheckNotNull(host, ResourceStrings.LookupString(-337353084)))
        {
            _commandsService = host;
        }
    }

    public static void ShowMessage(string title, string message, BoxIcon type, Action callback, MessageBoxButtonSpec[] customButtons)
    {
        using (new ProfilingScope())
        {
            _commandsService.ShowMessageBox(title, message, type, callback, customButtons);
        }
    }

    public static void ShowMessage(MessageBoxOptions args)
    {
        using (new ProfilingScope())
        {
            _commandsService.ShowDialog(args);
        }
    }

    public static void ShowDefaultMessage()
    {
        MessageBoxButtonSpec okButton = new MessageBoxButtonSpec();
        // A default ButtonType2 with an empty callback gives a plain dismiss button; the box's own
        // callback is also a no-op.
        okButton.ButtonType2 = default(ButtonType2);
        okButton.Text = MessageCatalog.OkButtonText.ToDisplayText();
        okButton.Callback = delegate { };

        using (new ProfilingScope())
        {
            _commandsService.ShowMessageBox(string.Empty, MessageCatalog.SelectedObjectsCannotBeUploaded.ToDisplayText(), BoxIcon.Warning, delegate { }, new MessageBoxButtonSpec[] { okButton });
        }
    }

    public static void ShowMessageAlternate(string title, string message, BoxIcon type, Action callback, MessageBoxButtonSpec[] customButtons)
    {
        using (new ProfilingScope())
        {
            // Takes the same arguments as ShowMessage but goes through the host's PostMessageBox.
            _commandsService.PostMessageBox(title, message, type, callback, customButtons);
        }
    }

    public static System.Nullable<ButtonResult> QueryMessage(string title, string message, string titleYes, string titleNo, string titleCancel)
    {
        System.Nullable<ButtonResult> output = null;
        using (new ProfilingScope())
        {
            // The host's result is returned as it is, including null.
            System.Nullable<ButtonResult> result = _commandsService.ShowConfirmDialog(title, message, titleYes, titleNo, titleCancel);
            output = result;
        }
        return output;
    }

    public static System.Nullable<DialogResult> QueryValue(string windowtitle, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        System.Nullable<DialogResult> output = null;
        using (new ProfilingScope())
        {
            // ShowNotice returns a plain DialogResult, so the wrapped value always has a value
            // when this returns.
            System.Nullable<DialogResult> result = new System.Nullable<DialogResult>(_commandsService.ShowNotice(windowtitle, message, buttons, icon));
            output = result;
        }
        return output;
    }

    public static void ShowNotice()
    {
        string title = MessageCatalog.NoticeTitle.ToDisplayText();
        string message = MessageCatalog.RestartAfterUpdate.ToDisplayText();

        MessageBoxButtonSpec okButton = new MessageBoxButtonSpec();
        okButton.ButtonType2 = default(ButtonType2);
        okButton.Text = MessageCatalog.DismissButton.ToDisplayText();
        okButton.Callback = delegate { };

        ShowMessage(title, message, BoxIcon.Warning, delegate { }, new MessageBoxButtonSpec[] { okButton });
    }

    public static IDialogHost GetSession()
    {
        return _commandsService;
    }

    private static void registerTranslator(string culture)
    {
        // Translation goes through LocalizationManager.Translate, and the third argument runs each
        // action the host hands it through ThreadingHelper.InvokeOnContext with a null second
        // argument.
        _commandsService.RegisterTranslator(culture, new Func<string, object[], string>(LocalizationManager.Translate), action => ThreadingHelper.InvokeOnContext(action, null));
    }
}
