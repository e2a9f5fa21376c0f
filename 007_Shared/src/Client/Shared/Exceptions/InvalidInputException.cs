using System.Xml.Linq;
using static CalbedexShared.RPC.BaseClient;

namespace Calbedex.Plugins.Core.Client.Shared.Exceptions
{
    /// <summary>
    /// This exception type should only be thrown by plugins that have verified legal user input (eg. a valid customer number).
    ///
    /// Invalid input check should happen on the client-side and the message should be presented in a suitable fashion to the user.
    ///
    /// Invalid input on server-side is always an assume to be a bug.
    /// </summary>
    public class InvalidInputException : ServerException
    {
        public InvalidInputException(string msg, XElement command, string url) : base("InvalidInput", msg, command, url) { }
    }
}
