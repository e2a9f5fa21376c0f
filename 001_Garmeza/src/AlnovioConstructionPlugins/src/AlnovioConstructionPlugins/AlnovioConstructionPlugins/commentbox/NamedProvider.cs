/// <summary>
/// File source for a given path whose element name is read from ResourceStrings.
/// </summary>
internal sealed class NamedProvider : FileSource
{
    public NamedProvider(string path) : base(path) { }

    public override string GetElementName()
    {
        return ResourceStrings.LookupString(-337330987);
    }
}
