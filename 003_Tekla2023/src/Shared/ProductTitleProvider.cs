/// <summary>
/// Supplies the kind name and primary name for a PluginDescriptor, both read from StringTable.
/// </summary>
internal sealed class ProductTitleProvider : PluginDescriptor
{
    public override string GetKindName()
    {
        return StringTable.Get(-260654390);
    }

    public override string GetPrimaryName()
    {
        return StringTable.Get(-260654338);
    }
}
