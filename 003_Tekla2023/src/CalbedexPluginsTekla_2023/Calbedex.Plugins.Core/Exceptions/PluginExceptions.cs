/*
 * Turns known server error messages into specific exceptions. The message is normalized, then
 * compared whole against fixed message lists, and a match throws ChangeDuringUploadException or
 * UploadInProgressException with the original message, command and URL; an unknown message returns
 * without throwing.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Calbedex.Plugins.Core.Exceptions
{
    internal abstract class KnownServerException : ServerExceptionBase
    {
        #region Fields

        /// <summary>
        /// The pattern matches either a backslash followed by n, or one whitespace character.
        /// </summary>
        private static readonly string regex;

        private static readonly List<string> s_ChangesDuringUploadErrorMsgList;
        private static readonly List<string> s_UploadInProgressErrorMsgList;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Runs once before the class is first used, filling the pattern and both message lists
        /// that the checks read.
        /// </summary>
        static KnownServerException()
        {
            regex = "(\\\\n|\\s)";

            s_ChangesDuringUploadErrorMsgList = new List<string>
            {
                "Data was changed during upload and may be corrupted. Please rerun export without any changes to the model.",
                "Your changes to the data during upload may have caused it to be corrupted. Please re-run the export without making any changes to the model.",
                "The folder needs to be emptied to recover from the corrupted state. BIM Publisher will try to clear the folder automatically when you fix the cause of the race condition.",
                "Processing received files...",
            };

            s_UploadInProgressErrorMsgList = new List<string>
            {
                "An upload is already in progress. Multiple uploads in the same session cause data corruption.",
            };
        }

        #endregion Constructors

        #region Methods

        public static void CheckKnownServerException(string exceptionMsg, XElement command, string url)
        {
            // Each match becomes one space without collapsing runs, so a real newline or a
            // backslash-n pair between two sentences turns into a single space, while an existing
            // double space stays double and then matches no entry.
            var formattedBody = Regex.Replace(exceptionMsg, regex, " ");

            // The first check throws on a match, so the second runs only when the first list has
            // no match.
            CheckKnownChangeDuringUploadExceptions(formattedBody, exceptionMsg, command, url);
            CheckKnownUploadInProgressExceptions(formattedBody, exceptionMsg, command, url);
        }

        private static void CheckKnownChangeDuringUploadExceptions(string formattedMsg, string exceptionMsg, XElement command, string url)
        {
            // Contains uses ordinal, case-sensitive equality on the whole string, so a partial or
            // differently cased message is not recognized.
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

        #endregion Methods
    }
}
