/// <summary>
/// File reference kind whose name comes from a fixed string-table entry.
/// </summary>
internal class PluginDescriptor : FileReference2
{
    public override string GetKindName()
    {
        return StringTable.GetString(-260659672);
    }
}
