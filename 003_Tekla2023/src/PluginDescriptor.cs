/// <summary>
/// Overrides GetKindName to return a string fetched from StringTable by a fixed integer key.
/// </summary>
internal class PluginDescriptor : FileReference2
{
    public override string GetKindName()
    {
        return StringTable.nyb(-260659672);
    }
}
