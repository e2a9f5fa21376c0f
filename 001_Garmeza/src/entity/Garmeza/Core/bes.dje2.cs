internal sealed class NamedItem2 : FileReference2
{
    public override string GetTypeName()
    {
        return ResourceStrings.LookupString(-337330960);
    }

    public override string GetDocumentTag()
    {
        return ResourceStrings.LookupString(-337330987);
    }
}
