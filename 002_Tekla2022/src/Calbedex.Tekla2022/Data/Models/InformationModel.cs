/// <summary>
/// Holds a numeric id behind get and set methods, plus a settable name.
/// </summary>
public sealed class IdentifiedItem2
{
    long numericId;

    public long GetNumericId()
    {
        return numericId;
    }

    public void SetNumericId(long value)
    {
        numericId = value;
    }

    public string Name { get; set; }
}
