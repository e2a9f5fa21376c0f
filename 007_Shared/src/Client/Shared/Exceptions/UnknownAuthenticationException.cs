/*
 * Server exception tagged with the result code "UnknownAuthentication", forwarding the message,
 * XML command and URL to the base.
 */
using System.Xml.Linq;
using static CalbedexShared.RPC.BaseClient;

namespace Calbedex.Plugins.Core.Client.Shared.Exceptions
{
    public class UnknownAuthenticationException : ServerException
    {
        public UnknownAuthenticationException(string msg, XElement command, string url) : base("UnknownAuthentication", msg,
            command, url)
        {
        }
    }
}
