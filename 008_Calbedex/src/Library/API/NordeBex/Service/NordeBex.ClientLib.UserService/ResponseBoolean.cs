/*
 * Remote call reply carrying a bool value, a message and an execution result.
 */
namespace NordeBex.ClientLib.UserService
{
    public class ResponseBoolean
    {
        public bool Value;
        public string Message;
        public RemoteResponseExecutionResultEnum Result;
    }
}
