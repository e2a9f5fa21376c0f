/*
 * Pairs a CAD program type with a plugin version and a dictionary of string configurations. It
 * also holds an enum value that names how that version is to be compared.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;
namespace Calbedex.Plugins.Core.Config
{
    internal class PluginDefinition
    {
        public enum PluginConfigurationValidity
        {
            VersionExactly,
            VersionOrHigher,
            VersionOrLower,
            HigherThanVersion,
            LowerThanVersion
        }
        public PluginDefinition(CadProgram type, PluginVersion version)
        {
            Type = type;
            Version = version;
        }

        /// <summary>
        /// Created empty with the object, so it is never null unless replaced.
        /// </summary>
        public ValueEqualityDictionary<string> PluginConfigurations = new ValueEqualityDictionary<string>();
        public CadProgram Type {get; set;}
        public PluginVersion Version { get; set; }
        /// <summary>
        /// The constructor does not set this, so it defaults to VersionExactly, the enum's first
        /// member.
        /// </summary>
        public PluginConfigurationValidity ConfigValidity { get; set; }
    }
}
