using System.Collections.Generic;

namespace NordeBex.ClientLib.UserService
{
	/// <summary>
	/// The claims of a signed-in session as the user service returns them: who the user is and how he signed in.
	/// </summary>
	public class UserSessionClaims
	{
		public ViewUser User;
		public List<AuthenticationMethodReferenceEnum> AuthenticationMethods;
	}
}
