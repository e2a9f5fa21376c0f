/// <summary>
/// The icon of the web page's message box (MessageBoxCommands.MessageBoxComponentInfo), sent as a number.
/// Declared in the global namespace: the MessageBoxCommands copies live in several namespaces.
/// </summary>
public enum MessageBoxIconType
{
    None = 0,
    Error = 1,
    Warning = 2,
    Question = 3,
    Asterisk = 4,
    Exclamation = 5,
}
