/// <summary>
/// Supplies fixed pooled strings as this linked file's element name and local name.
/// </summary>
internal sealed class TypeDescriptor : LinkedFile
{
    public override string GetElementName()
    {
        return StringPool.GetString(744388562);
    }

    public override string GetLocalName()
    {
        return StringPool.GetString(744388599);
    }
}
