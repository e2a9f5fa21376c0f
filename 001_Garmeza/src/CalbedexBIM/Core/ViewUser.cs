using System;

namespace NordeBex.ClientLib.UserService
{
	/// <summary>
	/// A user account as the user service returns it.
	/// </summary>
	public class ViewUser
	{
		public int ID;
		public string Guid;
		public string EMail;
		public string Login;
		public DateTime Created;
		public DateTime Changed;
		public string FirstName;
		public string LastName;
		public string Phone;
		public string Company;
		public string Language;
		public bool Newsletter;
		public bool IsActive;
	}
}
