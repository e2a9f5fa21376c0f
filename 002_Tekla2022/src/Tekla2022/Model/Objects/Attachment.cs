/// <summary>
/// Holds a size and a label behind plain get and set methods with no checks; a new instance holds 0
/// and null.
/// </summary>
public sealed class Attachment
{
    private long size;
    private string label;

    public long GetSize()
    {
        return size;
    }

    public void SetSize(long value)
    {
        size = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }
}
