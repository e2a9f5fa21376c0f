internal sealed class DefaultOptionProvider : SegmentRecord
{
    public override string GetKind()
    {
        return ResourceStrings.LookupString(-337312409);
    }

    public override bool IsValid()
    {
        return false;
    }
}
