/// <summary>
/// A WebViewWindow built from a ValueRange whose label and description are fixed resource strings
/// and whose rank and level are the constructor arguments.
/// </summary>
public sealed class ItemFactory : App.WebViewWindow
{
    public ItemFactory(int rank, int level) : base(CreateRange(rank, level))
    {
    }

    private static ValueRange CreateRange(int rank, int level)
    {
        ValueRange range = new ValueRange();
        range.label = ResourceStrings.LookupString(-337300336);
        range.rank = rank;
        range.level = level;
        range.description = ResourceStrings.LookupString(-337300232);
        return range;
    }
}
