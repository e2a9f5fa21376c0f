/// <summary>
/// Supplies its API endpoint path from a resource string lookup.
/// </summary>
internal sealed class PluginInfo : ApiClientBase, IEntityMapper
{
    public override string GetEndpointPath()
    {
        return ResourceStrings.LookupString(-337265083);
    }
}
