/*
 * Implements the dialog host interface with bodies that do nothing: the void members return at
 * once, so translators, message boxes, dialogs and window changes are dropped without showing
 * anything. Members that return a value give a fixed answer instead of asking a user.
 */
using System;
using System.Windows.Forms;

internal sealed class NullMessageBoxHost : IDialogHost
{
    public void RegisterTranslator(string key, Func<string, object[], string> translate, Action<Action> dispatch)
    {
    }

    public void CloseDialog()
    {
    }

    public void ShowMessageBox(string title, string message, TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon icon, Action onClosed, params TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxButtonSpec[] buttons)
    {
    }

    public void ShowDialog(MessageBoxOptions options)
    {
    }

    public void PostMessageBox(string title, string message, TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon icon, Action onClosed, params TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxButtonSpec[] buttons)
    {
    }

    /// <summary>
    /// Always returns null rather than a button result, so callers see no choice made and none of
    /// the three button texts is used.
    /// </summary>
    public TalbeZa.Core.SharedCommands.MessageBoxCommands.ButtonResult? ShowConfirmDialog(string title, string message, string confirmText, string alternativeText, string cancelText)
    {
        return null;
    }

    public IExportSession GetWindowState(MessageCatalog.FormattedMessage message)
    {
        // Each call builds a new NoOpObserver; the message argument is not read.
        return new NoOpObserver();
    }

    public DialogResult ShowNotice(string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        // Always reports Cancel, whatever buttons were asked for, even when Cancel was not among
        // them.
        return DialogResult.Cancel;
    }

    public void SetWindowState(MessageCatalog.FormattedMessage message)
    {
    }

    public void RefreshWindow()
    {
    }

    public void SetWindowFlags(bool enabled, bool topMost = false)
    {
    }
}
