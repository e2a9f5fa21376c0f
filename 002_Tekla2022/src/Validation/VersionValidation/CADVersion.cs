/*
 * Holds a fixed description of a CAD program version: program type, name, major and build version,
 * language and extra logging header entries, all set once by the constructor.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Validation.VersionValidation
{
    public class CADVersion
    {
        private readonly CadProgram _programType;
        private readonly string _name;
        private readonly string _majorVersion;
        private readonly string _buildVersion;
        private readonly string _language;
        private readonly Dictionary<string, string> _additionalLoggingHeaderInfo;

        /// <summary>
        /// Build version and language default to empty strings, and a null header dictionary is
        /// replaced by a new empty one, so AdditionalLoggingHeaderInfo is never null.
        /// </summary>
        public CADVersion(CadProgram programType, string name, string majorVersion, string buildVersion = "", string language = "", Dictionary<string, string> additionalLoggingHeaderInfo = null)
        {
            this._programType = programType;
            this._majorVersion = majorVersion;
            this._name = name;
            this._buildVersion = buildVersion;
            this._language = language;
            this._additionalLoggingHeaderInfo = additionalLoggingHeaderInfo ?? new Dictionary<string, string>();
        }

        public CadProgram ProgramType => _programType;
        public string Name => _name;
        public string MajorVersion => _majorVersion;
        public string BuildVersion => _buildVersion;
        public string Language => _language;
        /// <summary>
        /// Returns the stored dictionary itself, so entries a caller adds change this object's
        /// header info.
        /// </summary>
        public Dictionary<string, string> AdditionalLoggingHeaderInfo => _additionalLoggingHeaderInfo;
    }
}
