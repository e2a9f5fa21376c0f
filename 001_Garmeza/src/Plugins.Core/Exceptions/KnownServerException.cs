/*
 * Maps a raw server failure message to a typed exception. The message is first reduced to its
 * response part, then compared for exact equality against two fixed message lists. A match throws
 * ChangeDuringUploadException or UploadInProgressException, and no match returns normally.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Calbedex.Plugins.Core.Exceptions
{
    /// <summary>
    /// Base class for "known" Server side API expressions. Known here
    /// means our standard statements for simple chnage handling tasks.
    /// </summary>
    abstract class KnownServerException : RemoteXmlClient.ValidationException2
    {

        /// <summary>
        /// Matches the whole message and captures the command name and a response starting with
        /// '{'. The document name must be word characters only, and without RegexOptions a '.'
        /// stops at a newline.
        /// </summary>
        static readonly string regex = @"^Command: '(?'command'[^']+)' on document '\w+' was not a success. Response: (?'response'[{].*)$";
        static readonly List<string> s_ChangesDuringUploadErrorMsgList;
        static readonly List<string> s_UploadInProgressErrorMsgList;

        static KnownServerException()
        {
            // The static constructor fills both lists before any static method runs, so the checks
            // never see null lists.
            s_ChangesDuringUploadErrorMsgList = new List<string>()
            {
                Utils.CaptureChangeHelper.FULL_OPERATION_CANCELLED,
                Utils.CaptureChangeHelper.NON_OPERABLE_RESPONSE_RECIVED,
                Utils.CaptureChangeHelper.MAIN_CHANGEGROUP_DELETED,
                Utils.CaptureChangeHelper.NON_ACCEPTABLE_CHANGE_RECIVED
            };

            s_UploadInProgressErrorMsgList = new List<string>
            {
                Utils.CaptureChangeHelper.UPLOAD_IN_PROGRESS_MESSAGE
            };

        }
        /// <summary>
        /// Checks if the returned list of exeptions contains one or more our internal, known change responses.
        /// </summary>
        public static void CheckKnownServerException(
            string exceptionMsg, XElement command, string url)
        {
            // For example, "Command: 'save' on document 'doc1' was not a success. Response: {...}"
            // becomes "Response: '{...}'". A message that does not match stays unchanged.
            var formattedMsg = Regex.Replace(exceptionMsg, regex, @"Response: '${response}'");
            // The change-during-upload check runs first, so a message in both lists throws that
            // exception.
            CheckKnownChangeDuringUploadExceptions(formattedMsg, exceptionMsg, command, url);
            CheckKnownUploadInProgressExceptions(formattedMsg, exceptionMsg, command, url);
        }
        static void CheckKnownChangeDuringUploadExceptions(
            string formattedMsg, string exceptionMsg, XElement command, string url)
        {
            // List.Contains compares whole strings, case-sensitive, so a partial match does not
            // throw.
            if (s_ChangesDuringUploadErrorMsgList.Contains(formattedMsg))
            {
                throw new ChangeDuringUploadException(exceptionMsg, command, url);
            }

        }
        static void CheckKnownUploadInProgressExceptions(
            string formattedMsg, string exceptionMsg, XElement command, string url)
        {
            if (s_UploadInProgressErrorMsgList.Contains(formattedMsg))
            {
                throw new UploadInProgressException(exceptionMsg, command, url);
            }

        }
    }
}
