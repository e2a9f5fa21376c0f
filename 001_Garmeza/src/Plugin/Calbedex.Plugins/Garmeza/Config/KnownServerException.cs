using Calbedex.Plugins.Core.Client.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Ex = Calbedex.Plugins.Core.Client.Shared.Exceptions;

namespace Calbedex.Plugins.Core.Client.Shared.Exceptions
{
    /// <summary>
    /// Any custom Infusion exception generated from server response.
    /// </summary>
    internal abstract class KnownServerException : RemoteXmlClient.ValidationException2
    {
        #region Private constants

        /// <summary>
        /// Regex substitute for extracting RequestId from errorMsg in the
        /// server responses.
        /// </summary>
        private const string RegexPattern = "[0-9]{1,}";

        #endregion

        #region Private fields

        /// <summary>
        /// The list of changes error pattern associated with the
        /// ChangeDuringUploadException.
        /// </summary>
        private static readonly List<string> s_changesDuringUploadErrorMsgList =
            new List<string>
            {
                "PodCannotRequestFileWhileVersionUploadIsInProgress",
                "PodValueCannotBeChangedWhileFileUploadIsInProgress",
                "InvalidOperationWhilePodUploadIsInProgress",
                "DocumentIdAreChangedWhileVersionUploadIsInProgress"
            };

        /// <summary>
        /// The list of Upload was already in progress error pattern associated with the
        /// UploadInProgressException.
        /// </summary>
        private static readonly List<string> s_uploadInProgressErrorMsgList = new List<string>
        {
            "PodUploadIsAlreadyInProgress"
        };

        #endregion

        #region Public methods

        /// <summary>
        /// This method checks the error message agains known error pattern for example
        /// "PodCannotRequestFileWhileVersionUploadIsInProgress-(RequestId=1)" and
        /// throws known exception during upload
        /// </summary>
        /// <param name="exceptionMsg">The error message</param>
        /// <param name="command">The command that doesnt match against known exceptions</param>
        /// <param name="url">The url to connect to communicate with infusion</param>
        public static void CheckKnownServerException(
            string exceptionMsg,
            XElement command,
            string url)
        {
            string formattedMsg = Regex.Replace(exceptionMsg, RegexPattern, RegexPattern);

            CheckKnownChangeDuringUploadExceptions(formattedMsg, exceptionMsg, command, url);

            CheckKnownUploadInProgressExceptions(formattedMsg, exceptionMsg, command, url);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Evaluates the exception message and checks if it results in a known changes during upload exception
        /// </summary>
        /// <param name="formattedMsg">Exception message formatted to match the known error pattern</param>
        /// <param name="exceptionMsg">The error message</param>
        /// <param name="command">The command that doesnt match against known exceptions</param>
        /// <param name="url">The url to connect to communicate with infusion</param>
        private static void CheckKnownChangeDuringUploadExceptions(
            string formattedMsg,
            string exceptionMsg,
            XElement command,
            string url)
        {
            if (s_changesDuringUploadErrorMsgList.Any(m => formattedMsg == m || formattedMsg == m + "-(RequestId=" + RegexPattern + ")"))
            {
                throw new ChangeDuringUploadException(exceptionMsg, command, url);
            }
        }

        /// <summary>
        /// Evaluates the exception message and checks if it results in a known upload already in progress exception
        /// </summary>
        /// <param name="formattedMsg">Exception message formatted to match the known error pattern</param>
        /// <param name="exceptionMsg">The error message</param>
        /// <param name="command">The command that doesnt match against known exceptions</param>
        /// <param name="url">The url to connect to communicate with infusion</param>
        private static void CheckKnownUploadInProgressExceptions(
            string formattedMsg,
            string exceptionMsg,
            XElement command,
            string url)
        {
            if (s_uploadInProgressErrorMsgList.Any(m => formattedMsg == m || formattedMsg == m + "-(RequestId=" + RegexPattern + ")"))
            {
                throw new UploadInProgressException(exceptionMsg, command, url);
            }
        }

        #endregion
    }
}
