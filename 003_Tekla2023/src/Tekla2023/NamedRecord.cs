/// <summary>
/// Pairs a long id, read and written by methods, with a name property.
/// </summary>
public sealed class NamedRecord
{
    long _uid;
    string _name;

    public long GetNumericId()
    {
        return _uid;
    }

    public void SetNumericId(long value)
    {
        _uid = value;
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
}
