/*
 * Implements the dialog service with no user interface. Every void member returns at once. The few
 * members that return a value give fixed answers: no choice, a no-op session handle, or Cancel.
 */
using System;
using TalbeZa.Core.SharedCommands.MessageBoxCommands;

internal sealed class StubDialogService : IWebViewMessageService
{
    public void RunWithProgress(string title, Func<string, object[], string> action, Action<Action> onCompleted)
    {
    }

    public void HideProgress()
    {
    }

    public void ShowMessage(string title, string message, MessageBoxIcon icon, Action onClosed, params MessageBoxButtonAction[] buttons)
    {
    }

    public void ShowMessage(MessageButton button)
    {
    }

    public void ShowConfirmBox(string title, string message, MessageBoxIcon icon, Action onClosed, params MessageBoxButtonAction[] buttons)
    {
    }

    /// <summary>
    /// Null means no option was chosen, so callers take the no-answer path.
    /// </summary>
    public MessageBoxChoice? PromptResult(string title, string message, string firstOption, string secondOption, string thirdOption)
    {
        return null;
    }

    /// <summary>
    /// A fresh handler is returned on each call, so callers can use it without a null check.
    /// </summary>
    public ISessionHandle OpenSession(CommandFactory.Message message)
    {
        return new NoOpHandler();
    }

    /// <summary>
    /// Always Cancel, so any code that needs confirmation will not go ahead.
    /// </summary>
    public DialogResult ShowIconMessage(string title, string message, DialogButtons buttons, AlertIcon icon)
    {
        return DialogResult.Cancel;
    }

    public void CloseSession(CommandFactory.Message message)
    {
    }

    public void Reset()
    {
    }

    public void SetBusy(bool isBusy, bool force = false)
    {
    }
}
