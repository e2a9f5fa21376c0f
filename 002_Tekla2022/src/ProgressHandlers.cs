internal sealed class PluginDescriptor : NameProvider
{
    public override string GetElementName()
    {
        return StringPool.GetString(744385286);
    }

    public override string GetLocalName()
    {
        return StringPool.GetString(744385330);
    }
}
