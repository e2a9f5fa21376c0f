/// <summary>
/// Returns the default title from ResourceStrings.
/// </summary>
internal static class DefaultLabels
{
    internal static string GetDefaultTitle()
    {
        return ResourceStrings.LookupString(-337324863);
    }
}
