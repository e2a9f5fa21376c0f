/*
 * Turns server error messages that match known upload conditions into specific exceptions. The raw
 * message is first rewritten with a regex replacement taken from Constants and then compared
 * exactly against two fixed lists. A match in the first list throws ChangeDuringUploadException,
 * and a match in the second throws UploadInProgressException; both carry the original message,
 * command and URL. A message that matches neither list returns normally, leaving the caller to
 * handle it.
 */
namespace Calbedex.Plugins.Core.Exceptions
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;

    internal abstract class KnownServerException : Layers.ServerExceptionBase
    {
        private static readonly string regex;
        private static readonly List<string> s_ChangesDuringUploadErrorMsgList;
        private static readonly List<string> s_UploadInProgressErrorMsgList;

        /// <summary>
        /// The pattern and both message lists are set once, when the type is initialized.
        /// </summary>
        static KnownServerException()
        {
            regex = Constants.SERVER_UPLOAD_ERROR_MSG_REGEX;
            s_ChangesDuringUploadErrorMsgList = new List<string>
                                                {
                                                    Constants.CREATEUPLOAD_SPECIFIC_PROPERTIES_EDITED_MESSAGE, 
                                                Constants.CREATEUPLOAD_SPECIFIC_PROPERTIES_REMOVED_MESSAGE,
                                                Constants.CREATEUPLOAD_SPECIFIC_PROPERTIES_ADDED_MESSAGE,
                                                Constants.CREATEUPLOAD_SPECIFIC_PROPERTIES_CHANGED_TO_NEUTRAL_MESSAGE
                                                };
            s_UploadInProgressErrorMsgList = new List<string>
                                             {
                                                 Constants.CREATEUPLOAD_UPLOAD_EXISTS_MESSAGE 
                                             };
        }
        
        public static void CheckKnownServerException(string exceptionMsg, XElement command, string url)
        {
            // Matching uses the replaced text, while the thrown exceptions keep the raw
            // exceptionMsg.
            string formattedMsg = Regex.Replace(exceptionMsg, regex, Constants.SERVER_UPLOAD_ERROR_MSG_REGEX_REPLACEMENT);

            // The change-during-upload check runs first; because it throws, the in-progress check
            // runs only when the first finds no match.
            CheckKnownChangeDuringUploadExceptions(formattedMsg, exceptionMsg, command, url);
            CheckKnownUploadInProgressExceptions(formattedMsg, exceptionMsg, command, url);
        }

        private static void CheckKnownChangeDuringUploadExceptions(string formattedMsg, string exceptionMsg, XElement command, string url)
        {
            // List.Contains uses exact, case-sensitive string equality, so the replaced text must
            // equal a constant in full.
            if (s_ChangesDuringUploadErrorMsgList.Contains(formattedMsg))
            {
                throw new ChangeDuringUploadException(exceptionMsg, command, url);
            }
        }

        private static void CheckKnownUploadInProgressExceptions(string formattedMsg, string exceptionMsg, XElement command, string url)
        {
            if (s_UploadInProgressErrorMsgList.Contains(formattedMsg))
            {
                throw new UploadInProgressException(exceptionMsg, command, url);
            }
        }
    }
}
