/*
 * Dialog host: registers named translators, shows or posts message boxes with button specs and a
 * close callback, asks three-choice confirm questions, and reads or sets window state from
 * formatted messages.
 */
using System;
using System.Windows.Forms;
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;

internal interface IDialogHost {
    /// <summary>
    /// translate maps a text and its format arguments to a string; invoke is handed an Action to
    /// run.
    /// </summary>
    void RegisterTranslator(string name, Func<string, object[], string> translate, Action<Action> invoke);

    void CloseDialog();

    void ShowMessageBox(string title, string message, TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon icon, Action onClose, MessageBoxButtonSpec[] buttons);

    void ShowDialog(MessageBoxOptions options);

    void PostMessageBox(string title, string message, TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon icon, Action onClose, MessageBoxButtonSpec[] buttons);

    /// <summary>
    /// The result is nullable, so callers must handle the case where no button result is returned.
    /// </summary>
    ButtonResult? ShowConfirmDialog(string title, string message, string first, string second, string third);

    IExportSession GetWindowState(MessageCatalog.FormattedMessage message);

    void SetWindowState(MessageCatalog.FormattedMessage message);

    void SetWindowFlags(bool first, bool second);

    void RefreshWindow();

    DialogResult ShowNotice(string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon);
}
