/// <summary>
/// Adds no members of its own to EntityValidator2 specialized for PluginData2.
/// </summary>
internal sealed class RecordStore : EntityValidator2<PluginData2>
{
}
