/*
 * Reply carrying a list of company names, a message and an execution result.
 */
using NordeBexAssistantClient.UserService;
using System.Collections.Generic;

namespace NordeBex.ClientLib.UserService
{
	public class ResponseCompany
	{
		public List<string> CompanyNames;
		public string Message;
		public RemoteResponseExecutionResultEnum Result;
	}
}
