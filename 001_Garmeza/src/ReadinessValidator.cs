/// <summary>
/// Ready only when the plugin provider reports itself available; the draft itself is not inspected.
/// </summary>
internal sealed class ReadinessValidator : EntityValidator2<PropertyDraft>
{
    private bool IsPluginAvailable(PropertyDraft draft)
    {
        return PluginProvider.IsAvailable();
    }
}
