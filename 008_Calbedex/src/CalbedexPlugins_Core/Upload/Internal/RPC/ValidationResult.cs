/*
 * Collects the outcome of a validation as message lists, an overall error string and three lists
 * of KeyValueStringString pairs. Every property just returns or replaces its field, and all of
 * them start null, so code reading a result must handle missing lists. The public names start in
 * lower case and differ from the private field names, which matters to any serializer that names
 * members after properties.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class ValidationResult
    {
        private List<string> errorList;
        private List<string> warningList;
        private string overAllErrorText;
        /// <summary>
        /// These three lists and overAllErrorText back the optional members; a payload lacking them
        /// leaves each one null.
        /// </summary>
        private List<KeyValueStringString> fileGuidToErrorList;
        private List<KeyValueStringString> fileGuidToWarningList;
        private List<KeyValueStringString> fileGuidServerErrorList;

        /// <summary>
        /// The errors
        /// </summary>
        public List<string> errors
        {
            get { return this.errorList; }
            set { this.errorList = value; }
        }

        /// <summary>
        /// The warnings
        /// </summary>
        public List<string> warnings
        {
            get { return this.warningList; }
            set { this.warningList = value; }
        }

        /// <summary>
        /// The overAllError
        /// </summary>
        [DataMember(IsRequired = false)]
        public string overAllError
        {
            get { return this.overAllErrorText; }
            set { this.overAllErrorText = value; }
        }

        /// <summary>
        /// The fileGUIDToError
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDToError
        {
            get { return this.fileGuidToErrorList; }
            set { this.fileGuidToErrorList = value; }
        }

        /// <summary>
        /// The fileGUIDToWarnings
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDToWarnings
        {
            get { return this.fileGuidToWarningList; }
            set { this.fileGuidToWarningList = value; }
        }

        /// <summary>
        /// The fileGUIDServerError
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDServerError
        {
            // Like the others, returns the stored list itself rather than a copy.
            get { return this.fileGuidServerErrorList; }
            set { this.fileGuidServerErrorList = value; }
        }
    }
}
