internal sealed class DefaultNameProvider : FileReference2
{
    public DefaultNameProvider(string assetPath) : base(assetPath) { }

    public override string GetAssetType() => ResourceStrings.LookupString(-337337575);

    public override string GetLinkTag() => ResourceStrings.LookupString(-337337575);
}
