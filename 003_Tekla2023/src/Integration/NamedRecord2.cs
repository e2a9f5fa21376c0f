/// <summary>
/// Carries a numeric id and an optional name as plain settable properties, with no validation.
/// </summary>
internal sealed class NamedRecord2
{
    private long id;
    private string? name;

    public long Id
    {
        get { return this.id; }
        set { this.id = value; }
    }

    public string? Name
    {
        get { return this.name; }
        set { this.name = value; }
    }
}
