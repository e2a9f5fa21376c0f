/// <summary>
/// Maps a display kind code to a property type: Text, Date and List map directly, and every other
/// code maps to Unknown.
/// </summary>
static class KindExtensions
{
    internal static PropertyType ToDisplayKind(this DisplayKindCode kind) =>
        kind switch
        {
            DisplayKindCode.Text => PropertyType.Text,
            DisplayKindCode.Date => PropertyType.Date,
            DisplayKindCode.List => PropertyType.List,
            _ => PropertyType.Unknown,
        };
}
