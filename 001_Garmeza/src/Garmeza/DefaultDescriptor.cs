/// <summary>
/// Copies a SegmentRecord, including Order and Revision; its kind is a fixed resource string and
/// IsValid always returns false.
/// </summary>
internal sealed class DefaultDescriptor : SegmentRecord
{
	public DefaultDescriptor(SegmentRecord source)
		: base(source.Name, source.Position, source.IsEnabled, source.StartPoint, source.EndPoint, source.Depth)
	{
		this.Order = source.Order;
		this.Revision = source.Revision;
	}

	public override string GetKind()
	{
		return ResourceStrings.LookupString(-337312626);
	}

	public override bool IsValid()
	{
		return false;
	}
}
