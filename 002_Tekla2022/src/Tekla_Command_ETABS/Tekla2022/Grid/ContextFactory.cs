internal sealed class ContextFactory : FileCollection
{
    protected override DocumentBase CreateContext() => new BasePointXmlSerializer();
}
