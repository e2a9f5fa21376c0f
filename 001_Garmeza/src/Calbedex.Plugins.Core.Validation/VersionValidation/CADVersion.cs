/*
 * Holds a CAD program's type, name, versions, language and extra logging-header pairs, all fixed
 * by the constructor and read through getters.
 */
namespace Calbedex.Plugins.Core.Validation.VersionValidation
{
    using System.Collections.Generic;
    using Client.Shared.Models;

    /// <summary>
    /// Hold version info on the CAD programme
    /// </summary>
    public class CADVersion
    {
        private readonly CadProgram _programType;
        private readonly string _name;
        private readonly string _majorVersion;
        private readonly string _buildVersion;
        private readonly string _language;
        private readonly Dictionary<string, string> _additionalLoggingHeaderInfo;

        public CADVersion(
            CadProgram programType,
            string name,
            string majorVersion,
            string buildVersion = "",
            string language = "",
            Dictionary<string, string> additionalLoggingHeaderInfo = null)
        {
            _programType = programType;
            _majorVersion = majorVersion;
            _name = name;
            _buildVersion = buildVersion;
            _language = language;
            // A null dictionary becomes an empty one, so AdditionalLoggingHeaderInfo is never
            // null.
            _additionalLoggingHeaderInfo = additionalLoggingHeaderInfo ?? new Dictionary<string, string>();
        }

        public CadProgram ProgramType => _programType;

        public string Name => _name;

        public string MajorVersion => _majorVersion;

        public string BuildVersion => _buildVersion;

        public string Language => _language;

        /// <summary>
        /// The property returns the stored dictionary itself, so callers can still add or change
        /// entries despite the readonly field.
        /// </summary>
        public Dictionary<string, string> AdditionalLoggingHeaderInfo => _additionalLoggingHeaderInfo;
    }
}
