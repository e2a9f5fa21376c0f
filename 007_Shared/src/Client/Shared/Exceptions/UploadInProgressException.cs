/*
 * Exception raised when a server message matches "Another upload already in progress"; it carries
 * the result code "UploadInProgressException".
 */
using System.Reflection;
using System.Xml.Linq;

namespace Calbedex.Plugins.Core.Client.Shared.Exceptions
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class UploadInProgressException : KnownServerException
    {
        public UploadInProgressException(string msg, XElement command, string url) : base("UploadInProgressException", msg, command, url) {}
    }
}
