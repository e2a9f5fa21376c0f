/// <summary>
/// Mutable value type holding a title, a path and an authentication kind behind get/set method
/// pairs; as a struct, Set calls on a copy change only that copy.
/// </summary>
internal struct PageInfo
{
    private string title;
    private string path;
    private AuthenticationKind kind;

    public string GetTitle()
    {
        string result = this.title;
        return result;
    }

    public void SetTitle(string value)
    {
        this.title = value;
    }

    public string GetPath()
    {
        string result = this.path;
        return result;
    }

    public void SetPath(string value)
    {
        this.path = value;
    }

    public AuthenticationKind GetKind()
    {
        AuthenticationKind result = this.kind;
        return result;
    }

    public void SetKind(AuthenticationKind value)
    {
        this.kind = value;
    }
}
