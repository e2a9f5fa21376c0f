internal sealed class NamedProvider : FileSource
{
    public override string GetName()
    {
        return ResourceStrings.LookupString(-337330987);
    }
}
