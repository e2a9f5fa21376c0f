/// <summary>
/// Holds a page's title, path and AuthenticationKind behind get/set method pairs; being a struct,
/// any setter called on a copy leaves the original unchanged.
/// </summary>
internal struct PageInfo
{
    private string title;
    private string path;
    private AuthenticationKind kind;

    public string GetTitle()
    {
        return this.title;
    }

    public void SetTitle(string value)
    {
        this.title = value;
    }

    public string GetPath()
    {
        return this.path;
    }

    public void SetPath(string value)
    {
        this.path = value;
    }

    public AuthenticationKind GetKind()
    {
        return this.kind;
    }

    public void SetKind(AuthenticationKind value)
    {
        this.kind = value;
    }
}
