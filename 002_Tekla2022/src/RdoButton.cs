/// <summary>
/// Holds one integer set at construction; GetToken returns it unchanged.
/// </summary>
public sealed class Token
{
    readonly int tokenValue;

    public Token(int value)
    {
        tokenValue = value;
    }

    public int GetToken()
    {
        Token token = this;
        return token.tokenValue;
    }
}
