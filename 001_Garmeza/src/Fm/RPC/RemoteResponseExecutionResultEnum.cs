namespace NordeBexAssistantClient.UserService
{
	/// <summary>
	/// How the user service carried out a remote call (the Result of ResponseBoolean / ResponseCompany).
	/// </summary>
	public enum RemoteResponseExecutionResultEnum
	{
		Success,
		Failure,
	}
}
