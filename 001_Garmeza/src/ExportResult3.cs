/// <summary>
/// A file reference for an asset path whose asset type and document tag are both fixed resource
/// strings.
/// </summary>
sealed class ExportResult3 : FileReference2
{
    public ExportResult3(string assetPath) : base(assetPath) { }

    public override string GetAssetType()
    {
        return ResourceStrings.LookupString(-337338332);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDocumentTag()
    {
        return ResourceStrings.LookupString(-337338352);
    }
}
