/*
 * Server exception tagged with the result code "MFARequired", forwarding the message, XML command
 * and URL unchanged.
 */
using System.Xml.Linq;
using static CalbedexShared.RPC.BaseClient;

namespace Calbedex.Plugins.Core.Client.Shared.Exceptions
{
    public class MultifactorAuthenticationRequiredException : ServerException
    {
        public MultifactorAuthenticationRequiredException(string msg, XElement command, string url) : base("MFARequired", msg, command, url) { }
    }
}
