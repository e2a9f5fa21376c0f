/*
 * Contracts for user interface services: message, confirm and prompt boxes, progress and busy
 * display, sessions, window views, custom buttons and drawing selection and validation. The
 * aliases pull three nested types out of MessageBoxCommands so signatures can name them briefly.
 * Only signatures live here; the dialogs themselves come from implementations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using MessageBoxButtonAction = TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxButtonAction;
using MessageBoxChoice = TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxChoice;
using MessageBoxIcon = TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon;

internal interface IWebViewMessageService
{
    /// <summary>
    /// work receives an Action argument, so the supplied code gets a callback it can invoke from
    /// inside; format has the shape of a formatter taking a pattern and arguments.
    /// </summary>
    void RunWithProgress(string title, Func<string, object[], string> format, Action<Action> work);
    void CloseProgress();
    void ShowMessageBox(string title, string message, MessageBoxIcon icon, Action onClose, MessageBoxButtonAction[] buttons);
    void ShowMessageBox(MessageButton button);
    void ShowConfirmBox(string title, string message, MessageBoxIcon icon, Action onClose, MessageBoxButtonAction[] buttons);
    /// <summary>
    /// Returns a nullable choice, so callers must handle null as well as a button result.
    /// </summary>
    MessageBoxChoice? PromptResult(string title, string message, string firstButton, string secondButton, string thirdButton);
    ISessionHandle OpenSession(CommandFactory.Message message);
    void CloseSession(CommandFactory.Message message);
    void SetBusy(bool busy, bool blocking);
    void Reset();
    DialogResult ShowIconMessage(string title, string message, DialogButtons buttons, AlertIcon icon);
}

/// <summary>
/// Disposable, so a handle from OpenSession can sit in a using block and have Dispose called on
/// every exit path.
/// </summary>
public interface ISessionHandle : IDisposable
{
    void EndSession(CommandFactory.Message message);
    void SetTitle(string title);
    void Reset();
    void SetBusy(bool busy);
}

public interface IDialogDataProvider
{
    ITeklaHost GetDialogData(IServiceHost host);
}

public interface IWindowView
{
    string Title { get; set; }
    double GetHeight();
    void SetHeight(double height);
    SizeToContent GetSizeToContent();
    void SetSizeToContent(SizeToContent sizeToContent);
    double Width { get; set; }
    void AddClosing(CancelEventHandler handler);
    void RemoveClosing(CancelEventHandler handler);
    bool? GetIsAccepted();
    bool? GetDialogResult();
    void SetDialogResult(bool? result);
    void Close3();
    WebViewControl GetContent();
}

public interface ICustomButtonSource
{
    Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomButton GetButton();
    void ApplyButtonFilter(UploadPluginBase plugin, List<string> buttonIds);
}

internal interface IDrawingSelectable
{
    string GetIdentifier();
    LongId? GetAccessLevel();
    void Select();
    void SetZoom(double zoom);
    bool IsReady();
}

internal interface IDrawingValidator
{
    bool ValidateDrawing(Tekla.Structures.Drawing.DrawingHandler drawingHandler, Tekla.Structures.Drawing.Drawing drawing, string fileName, TempFileCopy tempFile);
}

public interface IPluginHostListener
{
    void Attach(ITeklaHost host);
    void Detach();
}
