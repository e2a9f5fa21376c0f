using System.Collections.Generic;
using NordeBexAssistantClient.UserService;

namespace NordeBex.ClientLib.UserService
{
	/// <summary>Who signs in: an e-mail address, a login name or a bearer token.</summary>
	public enum UserIdentityTypeEnum
	{
		Email,
		Login,
		Bearer
	}

	public class UserIdentity
	{
		public string Value;
		public UserIdentityTypeEnum ValueType;
	}

	/// <summary>The kind of a secret given at sign-in.</summary>
	public enum UserAuthenticationInputTypeEnum
	{
		HashedPassword,
		EmailOnetimePassword,
		TimebasedOneTimePassword
	}

	public class UserAuthenticationInput
	{
		public string Code;
		public UserAuthenticationInputTypeEnum CodeType;
	}

	/// <summary>The ways an account may sign in.</summary>
	public enum LoginOptionsLoginModeEnum
	{
		Password,
		External,
		EmailOnetimePassword,
		TimebasedOnetimePassword
	}

	public class LoginOptions
	{
		public List<LoginOptionsLoginModeEnum> Modes = new List<LoginOptionsLoginModeEnum>();
		public string ExternalLoginButtonText;
	}

	/// <summary>How the result of an external (single sign-on) login comes back: by a redirect or by polling.</summary>
	public enum ExternalLoginUtilLoginResponseTypeEnum
	{
		Redirect,
		Poll
	}

	public class ExternalLoginRedirect
	{
		public string ExternalLoginRedirectUrl;
		public string TemporarySessionToken;
	}

	/// <summary>A signed-in session.</summary>
	public class UserSession
	{
		public string AccessToken;
		public string RefreshToken;
	}

	/// <summary>The start of an authorization by a one-time password: the request to confirm.</summary>
	public class AuthorizeBegin
	{
		public string RequestId;
	}

	/// <summary>The answer of the user service to any call: how it went and why.</summary>
	public class RemoteResponse
	{
		public RemoteResponseExecutionResultEnum Result;
		public string Message;
	}

	public class ResponseSalt : RemoteResponse
	{
		public string Salt;
		public int HashCount;
	}

	public class ResponseUser : RemoteResponse
	{
		public ViewUser User;
	}

	public class ResponseUserSessionClaims : RemoteResponse
	{
		public UserSessionClaims Value;
	}

	public class ResponseAuthorizeBegin : RemoteResponse
	{
		public AuthorizeBegin Value;
	}

	public class ResponseUserSession : RemoteResponse
	{
		public UserSession Value;
	}

	public class ResponseLoginOptions : RemoteResponse
	{
		public LoginOptions Value;
	}

	public class ResponseExternalLoginRedirect : RemoteResponse
	{
		public ExternalLoginRedirect Value;
	}

	public class ResponseExternalLogin : RemoteResponse
	{
		public UserSession Value;
	}

	/// <summary>The token of a session signed in with a password (Auth).</summary>
	public class ResponseLoginAuthentication : RemoteResponse
	{
		public string Auth;
	}

	/// <summary>The token of a session signed in elsewhere (external login), once it is ready (Auth).</summary>
	public class ResponseAuth : RemoteResponse
	{
		public string Auth;
	}
}
