/// <summary>
/// Base for types holding two chars; subclasses must allocate chars with two or more slots first.
/// </summary>
internal abstract class CharPair
{
    protected char[] chars;

    public char GetFirst()
    {
        return chars[0];
    }

    public void SetFirst(char value)
    {
        chars[0] = value;
    }

    public char GetSecond()
    {
        return chars[1];
    }

    public void SetSecond(char value)
    {
        chars[1] = value;
    }
}
