/*
 * Pairs a success flag with a reason; FromText builds a failed flag, CreateDefault a successful
 * one with an empty label.
 */
#nullable enable

internal sealed class TextFlag
{
    public bool Enabled;
    public string Label;

    public TextFlag(bool isSuccess, string reason)
    {
        Enabled = isSuccess;
        Label = reason;
    }

    public static TextFlag FromText(string reason) => new TextFlag(false, reason);

    public static TextFlag CreateDefault() => new TextFlag(true, string.Empty);
}
