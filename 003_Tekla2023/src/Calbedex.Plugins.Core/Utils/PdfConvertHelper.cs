/// <summary>
/// Wraps a project data provider, exposing it directly and returning its default project as the
/// key.
/// </summary>
public sealed class DataGateway
{
    private readonly IProjectDataProvider _provider;

    public DataGateway(IProjectDataProvider provider)
    {
        _provider = provider;
    }

    public IProjectDataProvider GetBackend()
    {
        return _provider;
    }

    public string GetKey()
    {
        return _provider.GetDefaultProject();
    }
}
