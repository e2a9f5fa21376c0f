/// <summary>
/// How a one-time password is counted: by a counter (HOTP, RFC 4226) or by the time (TOTP, RFC 6238).
/// </summary>
public enum OtpMode
{
    Hotp = 0,
    Totp = 1,
}
