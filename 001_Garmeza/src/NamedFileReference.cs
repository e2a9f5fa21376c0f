internal class NamedFileReference : FileReference2
{
	public override string __nb387fa33e5bae972b0afeefa()
	{
		return ResourceStrings.LookupString(-337331002);
	}
}
