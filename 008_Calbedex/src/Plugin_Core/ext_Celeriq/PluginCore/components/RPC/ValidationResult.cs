/*
 * Collects the outcome of a validation. It holds plain lists of error and warning texts, one
 * overall error string, and two lists of KeyValueStringString entries for errors and warnings. No
 * property is initialised, so each list or string is null until assigned. Nothing keeps the
 * overall error consistent with the lists.
 */
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class ValidationResult
    {
     
        /// <summary>
        /// Both lists start as null rather than empty, so adding to them without assigning a list
        /// first throws NullReferenceException.
        /// </summary>
        private List<string> _errors;
     
        private List<string> _warnings;

        private string _overAllError;
     
        private List<KeyValueStringString> _fileGUIDToError;
     
        private List<KeyValueStringString> _fileGUIDToWarnings;

        /// <summary>
        /// The property names are lowercase, unlike the other classes here; a serializer that uses
        /// property names as member names would change its output if these were renamed.
        /// </summary>
        public List<string> errors
        {
            get
            {
                return this._errors;
            }
            set
            {
                this._errors = value;
            }
        }

        public List<string> warnings
        {
            get
            {
                return this._warnings;
            }
            set
            {
                this._warnings = value;
            }
        }

        /// <summary>
        /// Optional when read by a serializer that honours data-member attributes; if it is
        /// missing, it stays null, which callers should treat differently from an empty string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string overAllError
        {
            get
            {
                return this._overAllError;
            }
            set
            {
                this._overAllError = value;
            }
        }
   
        /// <summary>
        /// Both KeyValueStringString lists are optional when read and stay null if absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDToError
        {
            get
            {
                return this._fileGUIDToError;
            }
            set
            {
                this._fileGUIDToError = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public List<KeyValueStringString> fileGUIDToWarnings
        {
            get
            {
                return this._fileGUIDToWarnings;
            }
            set
            {
                this._fileGUIDToWarnings = value;
            }
        }
    }
}
