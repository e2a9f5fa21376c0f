/*
 * Exception raised when a server error message matches a known change-during-upload text, passing
 * the result code "ChangeDuringUploadException" to the base.
 */
using System.Reflection;
using System.Xml.Linq;

namespace Calbedex.Plugins.Core.Client.Shared.Exceptions
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class ChangeDuringUploadException : KnownServerException
    {
        public ChangeDuringUploadException(string msg, XElement command, string url) : base("ChangeDuringUploadException", msg, command, url) {}
    }
}
