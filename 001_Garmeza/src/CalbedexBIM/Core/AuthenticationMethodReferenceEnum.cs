namespace NordeBex.ClientLib.UserService
{
	/// <summary>
	/// How a session was authenticated (the "amr" claim): a one-time password sent by e-mail, or multi-factor.
	/// </summary>
	public enum AuthenticationMethodReferenceEnum
	{
		EmailOneTimePassword,
		MFA
	}
}
