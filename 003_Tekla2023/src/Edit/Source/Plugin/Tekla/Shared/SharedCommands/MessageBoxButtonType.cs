/// <summary>
/// The look of a button of the web page's message box (MessageBoxCommands' button infos), sent as a number:
/// the same values as the page's button types (primary, secondary, OK, cancel, custom action).
/// Declared in the global namespace: the MessageBoxCommands copies live in several namespaces.
/// </summary>
public enum MessageBoxButtonType
{
    Primary = 0,

    /// <summary>The button that applies the choice (shown as the primary button).</summary>
    Apply = Primary,

    Secondary = 1,

    /// <summary>A plain button (shown as a secondary button).</summary>
    Default = Secondary,

    OK = 2,

    Cancel = 3,

    CustomAction = 4,
}
