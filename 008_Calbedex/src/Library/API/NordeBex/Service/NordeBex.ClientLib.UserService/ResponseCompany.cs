/*
 * Remote call reply carrying company names, a message and an execution result.
 */
namespace NordeBex.ClientLib.UserService
{
    using System.Collections.Generic;



    public class ResponseCompany
    {

        public List<string> CompanyNames;
        public string Message;
        public RemoteResponseExecutionResultEnum Result;
    }
}
