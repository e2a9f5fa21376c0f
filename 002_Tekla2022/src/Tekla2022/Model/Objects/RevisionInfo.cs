/// <summary>
/// Stores a revision number and an author string through plain get and set methods; a new instance
/// holds 0 and null, and nothing is validated.
/// </summary>
public sealed class RevisionInfo
{
    private long revision;
    private string author;

    public long GetRevision()
    {
        return revision;
    }

    public void SetRevision(long value)
    {
        revision = value;
    }

    public string GetAuthor()
    {
        return author;
    }

    public void SetAuthor(string value)
    {
        author = value;
    }
}
