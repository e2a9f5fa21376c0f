/// <summary>
/// Builds a label as prefix plus name, adds a marker when the item is required, and wraps the text
/// in delimiters when it is highlighted.
/// </summary>
internal static class DisplayNameExtensions
{
    public static string BuildDisplayName(this DisplayItem item, string prefix)
    {
        string text = prefix + item.Name + (item.IsRequired ? StringTable.Get(-260632105) : string.Empty);
        if (!item.IsHighlighted)
        {
            return text;
        }
        return StringTable.Get(-260609250) + text + StringTable.Get(-260630954);
    }
}
