/// <summary>
/// Mutable holder for three strings. The constructor sets all three, and afterwards each is read or
/// replaced on its own through get/set methods; null is stored as given.
/// </summary>
internal sealed class StringTriple
{
    private string first;

    private string second;

    private string third;

    public StringTriple (string first, string second, string third)
    {
        SetFirst(first);
        SetSecond(second);
        SetThird(third);
    }

    public string GetFirst ()
    {
        return first;
    }

    public void SetFirst (string value)
    {
        first = value;
    }

    public string GetSecond ()
    {
        return second;
    }

    public void SetSecond (string value)
    {
        second = value;
    }

    public string GetThird ()
    {
        return third;
    }

    public void SetThird (string value)
    {
        third = value;
    }
}
