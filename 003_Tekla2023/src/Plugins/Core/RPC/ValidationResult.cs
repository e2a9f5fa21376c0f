namespace Calbedex.Plugins.Core.RPC
{
    using Calbedex.Plugins.Core.RPC.Models;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class ValidationResult
    {
        /// <summary>
        /// Gets or Sets errors
        /// </summary>
        public List<string> errors { get; set; }

        /// <summary>
        /// Gets or Sets warnings
        /// </summary>
        public List<string> warnings { get; set; }

        /// <summary>
        /// Gets or Sets overAllError
        /// </summary>
        [DataMember(IsRequired = false)]
        public string overAllError { get; set; }

        /// <summary>
        /// Gets or Sets fileGUIDToError
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDToError { get; set; }

        /// <summary>
        /// Gets or Sets fileGUIDToWarnings
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDToWarnings { get; set; }

        /// <summary>
        /// Gets or Sets fileGUIDServerError
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDServerError { get; set; }
    }
}
