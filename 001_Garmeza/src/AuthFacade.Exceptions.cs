using System;

internal sealed partial class AuthFacade
{
	/// <summary>The user service refused the login or password.</summary>
	public sealed class CredentialException : Exception
	{
		public CredentialException(string message) : base(message)
		{
		}
	}

	/// <summary>The user service refused the session (expired or unknown).</summary>
	public sealed class SessionException : Exception
	{
		public SessionException(string message) : base(message)
		{
		}
	}

	/// <summary>The user's account is locked after too many failed logins.</summary>
	public sealed class LockoutException : Exception
	{
		public LockoutException(string message) : base(message)
		{
		}
	}

	/// <summary>The login failed for another reason; the inner exception tells which.</summary>
	public sealed class LoginFailedException : Exception
	{
		public LoginFailedException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
