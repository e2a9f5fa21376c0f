/// <summary>
/// Holds two strings that are set once by the constructor, because the setters are private.
/// ToString joins the first and second strings with a pooled separator string.
/// </summary>
public sealed class LabelPair
{
    string first;
    string second;

    public LabelPair(string first, string second)
    {
        SetFirst(first);
        SetSecond(second);
    }

    public string GetFirst()
    {
        return first;
    }

    void SetFirst(string value)
    {
        first = value;
    }

    public string GetSecond()
    {
        return second;
    }

    void SetSecond(string value)
    {
        second = value;
    }

    public override string ToString()
    {
        return GetFirst() + StringPool.GetString(744369574) + GetSecond();
    }
}
