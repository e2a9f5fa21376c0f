/*
 * Maps raw server error messages onto typed exceptions by normalizing digits and matching the
 * result against fixed message lists. CheckKnownServerException replaces every run of digits with
 * an asterisk. It runs the change-during-upload check before the upload-in-progress check, and the
 * first match throws, so the second check is skipped. When nothing matches it returns normally and
 * the caller keeps handling the error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using static CalbedexShared.RPC.BaseClient;

namespace Calbedex.Plugins.Core.Client.Shared.Exceptions
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public abstract class KnownServerException : ServerException
    {
        private const string RegexPattern = "[0-9]{1,}"; // number

        private static readonly List<string> s_changesDuringUploadErrorMsgList = new List<string>
        {
            "BuildingModel * is not linked to *",
            "Cannot use the current building base, because it is deleted.",
            "Model deleted before/during upload",
            "Model updated during export",
        };

        private static readonly List<string> s_uploadInProgressErrorMsgList = new List<string>
        {
            "Another upload already in progress"
        };

        protected KnownServerException(string result, string msg, XElement command, string url) : base(result, msg, command, url)
        {
        }

        public static void CheckKnownServerException(string exceptionMsg, XElement command, string url)
        {
            // For example, "BuildingModel 12 is not linked to 7" becomes "BuildingModel * is not
            // linked to *", which matches the list; the exception still receives the original
            // text.
            var formattedMsg = Regex.Replace(exceptionMsg, RegexPattern, "*");

            CheckKnownChangeDuringUploadExceptions(formattedMsg, exceptionMsg, command, url);
            CheckKnownUploadInProgressExceptions(formattedMsg, exceptionMsg, command, url);
        }

        private static void CheckKnownChangeDuringUploadExceptions(string formattedMsg, string exceptionMsg, XElement command, string url)
        {
            // Contains needs an exact, case-sensitive match of the whole normalized message.
            if (s_changesDuringUploadErrorMsgList.Contains(formattedMsg))
                throw new ChangeDuringUploadException(exceptionMsg, command, url);
        }

        private static void CheckKnownUploadInProgressExceptions(string formattedMsg, string exceptionMsg, XElement command, string url)
        {
            if (s_uploadInProgressErrorMsgList.Contains(formattedMsg))
                throw new UploadInProgressException(exceptionMsg, command, url);
        }
    }
}
