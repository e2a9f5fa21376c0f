/// <summary>
/// AuxFactory builds an AuxItem from two static defaults: an empty key and a localized title, with
/// no secondary name. AuxItem is a timed operation that keeps two names and stamps them onto the
/// request descriptors it builds.
/// </summary>
internal sealed class AuxFactory
{
    public static string DefaultTitle = Utils.Strings.GrossMetrics_Title;
    public static string DefaultKey = string.Empty;

    public static AuxItem CreateAux()
    {
        return new AuxItem(DefaultKey, null, DefaultTitle);
    }
}

internal sealed partial class AuxItem : TimedOperation
{
    protected string primaryName;
    protected string secondaryName;
    /// <summary>
    /// Starts at 1 and is never changed here, so every descriptor from BuildEntry gets index 1.
    /// </summary>
    protected int index = 1;

    public AuxItem(string primaryName, string secondaryName, string title) : base(title, false)
    {
        this.primaryName = primaryName;
        this.secondaryName = secondaryName;
    }

    protected RemoteXmlClient.RequestDescriptor BuildEntry(string description)
    {
        var entry = new RemoteXmlClient.RequestDescriptor(description, index, 1);
        entry.AddAttribute("Control", primaryName);
        // For an item made by CreateAux, this Text value is null.
        entry.AddAttribute("Text", secondaryName);
        return entry;
    }
}
