internal sealed class DefaultNameProvider : FileReference2
{
    public override string GetDisplayName() => ResourceStrings.LookupString(-337337575);

    public override string GetLinkTag() => ResourceStrings.LookupString(-337337575);
}
