/// <summary>
/// Notice icons; aliases share values, e.g. Error, Hand and Stop are all 16.
/// </summary>
public enum MessageBoxIcon {
    None = 0,
    Error = 16,
    Hand = 16,
    Stop = 16,
    Question = 32,
    Exclamation = 48,
    Warning = 48,
    Asterisk = 64,
    Information = 64,
}
