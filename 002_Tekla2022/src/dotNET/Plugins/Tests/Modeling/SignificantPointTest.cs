/// <summary>
/// Overrides LinkedFile's element and local names with two string-pool entries.
/// </summary>
internal sealed class ArcDescriptor : LinkedFile
{
    public override string GetElementName()
    {
        return StringPool.GetString(744387643);
    }

    public override string GetLocalName()
    {
        return StringPool.GetString(744387617);
    }
}
