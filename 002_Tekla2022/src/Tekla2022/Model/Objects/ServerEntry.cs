/// <summary>
/// Holds a name, description, optional timeout, host, path and an AuthOptions owner as mutable
/// fields, with Name exposed as a property and the rest as Get and Set method pairs. No setter
/// validates or changes its value. Timeout is a nullable double, so it can hold null as well as a
/// number. A new instance holds null in every field.
/// </summary>
public sealed class ServerEntry
{
    private string name;
    private string description;
    private double? timeout;
    private string host;
    private string path;
    private AuthOptions owner;

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public double? GetTimeout()
    {
        return timeout;
    }

    public void SetTimeout(double? value)
    {
        timeout = value;
    }

    public string GetHost()
    {
        return host;
    }

    public void SetHost(string value)
    {
        host = value;
    }

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public AuthOptions GetOwner()
    {
        return owner;
    }

    public void SetOwner(AuthOptions value)
    {
        owner = value;
    }
}
