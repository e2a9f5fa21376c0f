using System;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;

namespace Calbedex.Plugins.Core.Config
{
    /// <summary>
    /// Class that represents all environment specific settings needed for plugins.
    /// </summary>
    class PluginDefinition
    {
        /// <summary>
        /// Plugin Type
        /// </summary>
        public CadProgram Type { get; set; }
        /// <summary>
        /// The required version for this plugin definition
        /// </summary>
        public PluginVersion Version { get; set; }
        /// <summary>
        /// What validity check should be performed on the installed version
        /// </summary>
        public PluginConfigurationValidity ConfigValidity { get; set; }
        /// <summary>
        /// The plugin specific configuration
        /// This only contains config defined in PluginConfigKey that has been put in the environment config. 
        /// </summary>
        public CaseInsensitiveDictionary<string> PluginConfigurations = new CaseInsensitiveDictionary<string>();

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="type">The CAD program/plugin type</param>
        /// <param name="version">The PluginVersion</param>
        public PluginDefinition(CadProgram type, PluginVersion version) { Type = type; Version = version; }

        /// <summary>
        /// Determines the check of the version validity.
        /// </summary>
        public enum PluginConfigurationValidity
        {
            /// Validates if the version is exactly the one passed in versionNr
            VersionExactly,
            /// Validates if the version is the passed in the versionNr or higher
            VersionOrHigher,
            /// Validates if the version is the passed in versionNr or lower
            VersionOrLower,
            /// Validates if the version is higher than the one passed in versionNr
            HigherThanVersion,
            /// Validates if the version is lower than the one passed in versionNr
            LowerThanVersion
        }
    }
}
