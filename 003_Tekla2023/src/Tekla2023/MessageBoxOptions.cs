/*
 * Carries the settings of a message box: title, optional size, text, details, icon, a callback and
 * button requests, each read and written through a get/set pair. Two static presets share an
 * unsaved-changes title and empty details but differ in message text and icon.
 */
using TalbeZa.Core.SharedCommands.MessageBoxCommands;
using System;

public struct MessageBoxOptions
{
    private string _title;
    /// <summary>
    /// Width and height are nullable, and both presets leave them null.
    /// </summary>
    private int? _width;
    private int? _height;
    private string _message;
    private string _details;
    private DialogIcon _icon;
    private Action _callback;
    private MessageBoxRequest[] _buttons;


    public string GetTitle()
    {
        return _title;
    }

    public void SetTitle(string value)
    {
        _title = value;
    }

    public int? GetWidth()
    {
        return _width;
    }

    public void SetWidth(int? value)
    {
        _width = value;
    }

    public int? GetHeight()
    {
        return _height;
    }

    public void SetHeight(int? value)
    {
        _height = value;
    }

    public string GetMessage()
    {
        return _message;
    }

    public void SetMessage(string value)
    {
        _message = value;
    }

    public string GetDetails()
    {
        return _details;
    }

    public void SetDetails(string value)
    {
        _details = value;
    }

    public DialogIcon GetIcon()
    {
        return _icon;
    }

    public void SetIcon(DialogIcon value)
    {
        _icon = value;
    }

    public Action GetCallback()
    {
        return _callback;
    }

    public void SetCallback(Action value)
    {
        _callback = value;
    }

    public MessageBoxRequest[] GetButtons()
    {
        return _buttons;
    }

    public void SetButtons(MessageBoxRequest[] value)
    {
        _buttons = value;
    }

    /// <summary>
    /// The presets are static fields that are not readonly, so calling
    /// MessageBoxOptions.Primary.SetTitle(...) changes the shared preset in place, while copying it
    /// into a local first keeps the change local.
    /// </summary>
    public static MessageBoxOptions Primary = new MessageBoxOptions()
    {
        _title = "Unsaved changes",
        _message = MessageFactory.Message004.GetText(),
        _details = string.Empty,
        _icon = DialogIcon.Question
    };

    public static MessageBoxOptions Secondary = new MessageBoxOptions()
    {
        _title = "Unsaved changes",
        _message = MessageFactory.Message003.GetText(),
        _details = string.Empty,
        _icon = DialogIcon.Warning
    };
}
