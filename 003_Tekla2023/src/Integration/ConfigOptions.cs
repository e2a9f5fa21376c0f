/// <summary>
/// Holds four settings (a name, a flag, an optional version and an optional description) in plain
/// get/set pairs that store each value as given, with no checks.
/// </summary>
public sealed class ConfigOptions
{
    private string name;
    private bool flag;
    /// <summary>
    /// Nullable, so a version that was never set stays distinct from version zero.
    /// </summary>
    private long? version;
    private string? description;

    public string Name
    {
        get { return this.name; }
        set { this.name = value; }
    }

    public bool GetFlag()
    {
        return this.flag;
    }

    public void SetFlag(bool value)
    {
        this.flag = value;
    }

    public long? GetVersion()
    {
        return this.version;
    }

    public void SetVersion(long? value)
    {
        this.version = value;
    }

    public string? GetDescription()
    {
        return this.description;
    }

    public void SetDescription(string? value)
    {
        this.description = value;
    }
}
