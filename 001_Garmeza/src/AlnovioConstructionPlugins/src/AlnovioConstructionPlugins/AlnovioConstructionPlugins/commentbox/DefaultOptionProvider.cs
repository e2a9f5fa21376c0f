/// <summary>
/// Copies another SegmentRecord's name, position, enabled flag, end points, depth, order and
/// revision. It reports a kind read from ResourceStrings and always reports itself as not valid.
/// </summary>
internal sealed class DefaultOptionProvider : SegmentRecord
{
    public DefaultOptionProvider(SegmentRecord source)
        : base(source.Name, source.Position, source.IsEnabled, source.StartPoint, source.EndPoint, source.Depth)
    {
        this.Order = source.Order;
        this.Revision = source.Revision;
    }

    public override string GetKind()
    {
        return ResourceStrings.LookupString(-337312409);
    }

    public override bool IsValid()
    {
        return false;
    }
}
