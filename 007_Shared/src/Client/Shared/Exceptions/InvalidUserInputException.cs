/*
 * Server exception tagged with the result code "InvalidUserInput", forwarding the message, XML
 * command and URL to the base.
 */
using System.Xml.Linq;
using static CalbedexShared.RPC.BaseClient;

namespace Calbedex.Plugins.Core.Client.Shared.Exceptions
{
    public class InvalidUserInputException : ServerException
    {
        public InvalidUserInputException(string msg, XElement command, string url) : base("InvalidUserInput", msg, command, url)
        {
        }
    }
}
