/// <summary>
/// A property as it is shown in a list: its name, and the marks for a required or highlighted property
/// (see DisplayNameExtensions.BuildDisplayName).
/// </summary>
internal sealed class DisplayItem
{
    public string Name;
    public bool IsRequired;
    public bool IsHighlighted;
}
