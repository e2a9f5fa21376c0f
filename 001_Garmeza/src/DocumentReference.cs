internal sealed partial class DocumentReference : FileReference2
{
    public DocumentReference(string assetPath)
        : base(assetPath)
    {
    }

    public override string GetAssetType()
    {
        return ResourceStrings.LookupString(-337330407);
    }

    /// <summary>
    /// Overrides the base default, which reuses the asset type, with a lookup of its own key.
    /// </summary>
    public override string GetDocumentTag()
    {
        return ResourceStrings.LookupString(-337330429);
    }
}
