internal sealed class NamedProvider : FileSource
{
    public override string GetElementName()
    {
        return ResourceStrings.LookupString(-337330987);
    }
}
