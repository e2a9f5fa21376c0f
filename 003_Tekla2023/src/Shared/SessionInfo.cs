/// <summary>
/// Mutable holder for a session token and its expiry in ticks; it does no validation, and both
/// start unset (0 and null).
/// </summary>
public sealed class SessionInfo
{
    private long _expiryTicks;
    private string _token;

    public long GetExpiryTicks()
    {
        return _expiryTicks;
    }

    public void SetExpiryTicks(long expiryTicks)
    {
        _expiryTicks = expiryTicks;
    }

    public string GetToken()
    {
        return _token;
    }

    public void SetToken(string token)
    {
        _token = token;
    }
}
