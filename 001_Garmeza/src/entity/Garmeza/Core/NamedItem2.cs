/// <summary>
/// File reference for an asset path whose asset type and document tag are fixed resource strings.
/// </summary>
internal sealed class NamedItem2 : FileReference2
{
    public NamedItem2(string assetPath) : base(assetPath) { }

    public override string GetAssetType()
    {
        return ResourceStrings.LookupString(-337330960);
    }

    public override string GetDocumentTag()
    {
        return ResourceStrings.LookupString(-337330987);
    }
}
