internal sealed class DefaultDescriptor : SegmentRecord
{
	public override string GetKind()
	{
		return ResourceStrings.LookupString(-337312626);
	}

	public override bool __n0971c7beaff42f353ab79d72()
	{
		return false;
	}
}
