/// <summary>
/// Plain mutable record of a label, a code and a size, each with its own unchecked getter and
/// setter; the size starts at zero.
/// </summary>
public sealed class ValueHolder
{
    private string label;
    private string code;
    private long size;

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetCode()
    {
        return code;
    }

    public void SetCode(string value)
    {
        code = value;
    }

    public long GetSize()
    {
        return size;
    }

    public void SetSize(long value)
    {
        size = value;
    }
}
