/*
 * Shows web-view message boxes through the CallFns dispatcher and turns the caller's button
 * definitions into numbered buttons that are posted to the page. Initialize must run first. It
 * stores the connector base address, the dialog factory, the label formatter and the dispatch
 * action in static fields that later calls read. QueueMessageBox builds the dialog through
 * ConstructUiDialog, gives each button an id starting at 1 and posts the command. When the page
 * reports a click, that id is looked up, the dialog is closed with a true result and the button's
 * handler runs.
 */
using TalbeZa.Core.SharedCommands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;

public static class MessageBoxHelper2
{
    private static bool isInitialized;
    private static string ConnectorDaluxapp;
    private static Func<string, object[], string> FormatHtmlEngine;
    private static int DefaultWidth = 400;
    private static int DefaultHeight = 180;
    private static Func<string, IWindowView> ConstructConnectorDialog = null;
    /// <summary>
    /// Runs queued UI work synchronously on the WPF application dispatcher until Initialize
    /// replaces it.
    /// </summary>
    private static Action<Action> CallFns = (action) => { Application.Current.Dispatcher.Invoke(action); };
    /// <summary>
    /// When true, ConstructUiDialog points the dialog content at a URL built from
    /// ConnectorDaluxapp.
    /// </summary>
    private static bool UseNewWindowOnShowDialog = true;

    public static bool IsInitialized()
    {
        return isInitialized;
    }

    private static void SetInitialized(bool value)
    {
        isInitialized = value;
    }

    /// <summary>
    /// This must be called before the message box factory is used.
    /// Initializes the initial settings that the message box factory uses to show dialogs.
    /// </summary>
    public static void Initialize(string connDaluxapp, Func<string, IWindowView> constructNewDialogFn, Func<string, object[], string> formatHtmlEngine, Action<Action> callFns, bool useNewWindowOnShowDialog)
    {
        ConnectorDaluxapp = connDaluxapp;
        ConstructConnectorDialog = constructNewDialogFn;
        // Null arguments fall back to the identity formatter and the dispatcher call, so these two
        // fields are not left null. The dialog factory has no such fallback.
        FormatHtmlEngine = formatHtmlEngine ?? DefaultFormatHtmlEngine;
        CallFns = callFns ?? DefaultCallFns;
        UseNewWindowOnShowDialog = useNewWindowOnShowDialog;
        SetInitialized(true);
    }

    private static IWindowView ConstructUiDialog(string pageSubDirectory, int width, int height, Action callback)
    {
        if (!IsInitialized())
        {
            // Dialogs cannot be built before Initialize, because the factory and the connector
            // address are still unset.
            throw new Exception(StringPool.GetString(744451719));
        }

        var dialog = ConstructConnectorDialog(pageSubDirectory);
        dialog.SetHeight(height);
        // The height is set first, then sizing to content on height lets the window fit the page
        // vertically while the width stays fixed.
        dialog.SetSizeToContent(SizeToContent.Height);
        dialog.Width = width;

        if (UseNewWindowOnShowDialog)
        {
            // The page address is the stored connector base with a fixed suffix, so the base must
            // form an absolute URI or new Uri throws.
            string url = ConnectorDaluxapp + StringPool.GetString(744451832);
            dialog.GetContent().Source = new Uri(url);
        }

        CancelEventHandler onClosing = null;
        onClosing = (sender, e) =>
        {
            onClosing -= onClosing;
            // If a callback was passed in, only run that callback if the dialog was closed without a result
            if (callback != null)
            {
                // If the dialog was closed via the x button, the dialog result is not assigned to true/false. It is null
                if (sender is Window window && window.DialogResult == null)
                {
                    callback();
                }
            }
        };

        // The handler runs callback only when the dialog closes without a result. A button click
        // sets the result to true first, so a click never triggers callback.
        dialog.AddClosingHandler(onClosing);
        return dialog;
    }

    public static void ShowMessageBox(string title, string bodyText, MessageBoxIcon dialogIconType, Action callback, MessageBoxButtonAction[] buttonInfos)
    {
        ShowMessageBox(string.Empty, title, bodyText, dialogIconType, callback, buttonInfos);
    }

    public static void ShowMessageBox(string pageSubDirectory, string title, string bodyText, MessageBoxIcon dialogIconType, Action callback, MessageBoxButtonAction[] buttonInfos)
    {
        // Every ShowMessageBox overload queues a dialog at the default size of 400 by 180.
        QueueMessageBox(pageSubDirectory, title, bodyText, dialogIconType, DefaultWidth, DefaultHeight, callback, buttonInfos);
    }

    public static MessageBoxChoice? ShowConfirmDialog(string pageSubDirectory, string headerText, string bodyText)
    {
        return ShowChoiceDialog(pageSubDirectory, headerText, bodyText, "Cancel", "OK");
    }

    public static MessageBoxChoice? ShowChoiceDialog(string pageSubDirectory, string headerText, string bodyText, string cancelBtnMsg, string okbtnMsg)
    {
        // Starts as null so that a dialog closed without a button press stays null. The button
        // handlers and the close callback below write into this captured variable.
        MessageBoxChoice? result = null;

        // Array order fixes the ids that QueueMessageBox assigns: OK gets id 1 and maps to Yes,
        // and Cancel gets id 2 and maps to No.
        MessageBoxButtonAction[] okBtnInfos =
        {
            new MessageBoxButtonAction{Kind = MessageBoxButtonType.Apply, Handler = () => {result = MessageBoxChoice.Yes;}, Label = FormatHtmlEngine(okbtnMsg, new object[0])},
            new MessageBoxButtonAction{Kind = MessageBoxButtonType.Default, Handler = () => {result = MessageBoxChoice.No;}, Label = FormatHtmlEngine(cancelBtnMsg, new object[0])}
        };
        ShowMessageBox(pageSubDirectory, headerText, bodyText, MessageBoxIcon.Question, () => { result = null; }, okBtnInfos);

        // The value is read as soon as ShowMessageBox returns, so it reflects a button only if the
        // dispatched work and the dialog have finished by then; otherwise it is still null.
        return result;
    }

    public static void QueueMessageBox(string pageSubDirectory, string title, string bodyText, MessageBoxIcon dialogIconType, int dialogWidth, int dialogHeight, Action callback, MessageBoxButtonAction[] buttonInfos)
    {
        // Dialog construction runs inside CallFns, which by default is the dispatcher, so callers
        // on other threads can queue boxes.
        CallFns(() =>
        {
            var dialog = ConstructUiDialog(pageSubDirectory, dialogWidth, dialogHeight, callback);

            MessageBoxCommands messageBoxCommands = new MessageBoxCommands();
            var clickActions = new Dictionary<int, Action>();
            var buttons = new List<MessageBoxComponentButtonInfo>();

            // Ids start at 1 and follow array order, so three buttons become 1, 2 and 3, matching
            // the keys added to clickActions.
            int currButtonId = 1;
            foreach (var btn in buttonInfos)
            {
                /// NOTE! The ButtonId is important for determining which action the C# should do when it comes back from pressing a button back in the webview
                buttons.Add(
                    new MessageBoxComponentButtonInfo
                    {
                        ButtonID = currButtonId,
                        ButtonText = btn.Label,
                        ButtonType = btn.Kind
                    }
                );
                // Each id is used once per dialog, so Add meets no duplicate key. A null
                // buttonInfos array would throw in the foreach.
                clickActions.Add(currButtonId, btn.Handler);
                currButtonId++;
            }

            messageBoxCommands.MessageBoxInfo = new MessageBoxComponentInfo
            {
                MessageBoxButtonInfos = buttons,
                MessageBoxHeaderText = title,
                MessageBoxBodyText = bodyText,
                MessageBoxIconType = dialogIconType
            };

            // The page reports the clicked id. An id that is not in clickActions throws
            // KeyNotFoundException from the indexer.
            messageBoxCommands.OnMessageBoxButtonClickAction = (buttonId) =>
            {
                CallFns(() =>
                {
                    // This assumes that if a button gets clicked, the dialog result is true
                    dialog.SetDialogResult(true);
                    // The result is set before closing, so the closing handler sees a non-null
                    // DialogResult and skips the close callback.
                    dialog.Close3();

                    // This is the button click action that the caller passed in.
                    var clickAction = clickActions[buttonId];
                    // A button may have no handler; clicking it then only closes the dialog.
                    if (clickAction != null)
                    {
                        clickAction();
                    }
                });
            };

            // Sends the button, header, body and icon data to the web page that renders the box.
            dialog.GetContent().PostCommand(messageBoxCommands);

            dialog.GetIsAccepted();
        });
    }

    #region Helpers

    /// <summary>
    /// Identity formatter used when none is given: it returns the text unchanged and ignores the
    /// arguments.
    /// </summary>
    private static string DefaultFormatHtmlEngine(string str, params object[] objects)
    {
        return str;
    }

    private static void DefaultCallFns(Action action)
    {
        Application.Current.Dispatcher.Invoke(action);
    }

    #endregion
}
