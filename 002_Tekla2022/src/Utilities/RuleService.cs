/// <summary>
/// Wraps an injected project data provider, returning it unchanged from GetEngine and passing
/// version requests straight to it.
/// </summary>
public sealed class RuleService
{
    private readonly IProjectDataProvider _provider;

    public RuleService(IProjectDataProvider provider)
    {
        _provider = provider;
    }

    public IProjectDataProvider GetEngine()
    {
        return _provider;
    }

    public string GetVersion()
    {
        return _provider.GetVersion();
    }
}
