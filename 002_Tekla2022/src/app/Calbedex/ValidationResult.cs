/*
 * Collects error and warning strings, an optional overall error, and three optional lists of
 * string key/value pairs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class ValidationResult
    {
        public List<string> errors { get; set; }
        public List<string> warnings { get; set; }

        /// <summary>
        /// This and the three lists below are marked not required, so each stays null when no value
        /// is supplied.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string overAllError { get; set; }

        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDToError { get; set; }

        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDToWarnings { get; set; }

        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDServerError { get; set; }

    }
}
