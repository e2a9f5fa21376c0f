/*
 * Collects a validation outcome as plain data: flat lists of error and warning strings, one
 * overall error text, and three lists of string pairs. All lists start out null, so an unset list
 * differs from an empty one, and consumers must check for null before counting or looping.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class ValidationResult
    {
        /// <summary>
        /// The public names of these properties are lower-case, and renaming them changes the
        /// member names that serializers and callers see.
        /// </summary>
        public List<string> errors
        {
            get
            {
                return this.errorList;
            }
            set
            {
                this.errorList = value;
            }
        }

        public List<string> warnings
        {
            get
            {
                return this.warningList;
            }
            set
            {
                this.warningList = value;
            }
        }

        /// <summary>
        /// Because overAllError is marked optional, it stays null when no value is supplied.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string overAllError
        {
            get
            {
                return this.overAllErrorText;
            }
            set
            {
                this.overAllErrorText = value;
            }
        }

        /// <summary>
        /// The pair lists are List&lt;KeyValueStringString&gt; rather than a dictionary, so two
        /// entries can share a Key, and any lookup has to decide which entry wins.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDToError
        {
            get
            {
                return this.fileGuidToErrorList;
            }
            set
            {
                this.fileGuidToErrorList = value;
            }
        }

        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDToWarnings
        {
            get
            {
                return this.fileGuidToWarningsList;
            }
            set
            {
                this.fileGuidToWarningsList = value;
            }
        }

        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDServerError
        {
            get
            {
                return this.fileGuidServerErrorList;
            }
            set
            {
                this.fileGuidServerErrorList = value;
            }
        }

        private List<string> errorList;

        private List<string> warningList;

        private string overAllErrorText;

        private List<KeyValueStringString> fileGuidToErrorList;

        private List<KeyValueStringString> fileGuidToWarningsList;

        private List<KeyValueStringString> fileGuidServerErrorList;
    }
}
