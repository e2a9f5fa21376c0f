internal class NamedFileReference : FileReference2
{
	public override string GetAssetType()
	{
		return ResourceStrings.LookupString(-337331002);
	}
}
