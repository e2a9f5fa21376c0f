/// <summary>
/// FileReference2 subtype that passes its asset path to the base and takes its type from a string
/// lookup.
/// </summary>
internal class NamedFileReference : FileReference2
{
	public NamedFileReference(string assetPath)
		: base(assetPath)
	{
	}

	public override string GetAssetType()
	{
		return ResourceStrings.LookupString(-337331002);
	}
}
