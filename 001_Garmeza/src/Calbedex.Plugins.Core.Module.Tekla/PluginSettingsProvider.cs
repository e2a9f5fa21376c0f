/*
 * Holds configuration in memory: a global key-value map, per-program version lists and plugin
 * definitions, each replaced wholesale by its setter. Lookups first search the definitions of the
 * current program type, taking the first non-blank value whose version rule accepts the running
 * plugin version, then fall back to the global map; the typed getters parse that text.
 */
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Validation.VersionValidation;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class PluginSettingsProvider : IPluginConfig
{
    #region Properties

    private CaseInsensitiveDictionary<string> configValues = new CaseInsensitiveDictionary<string>();

    private Dictionary<Calbedex.Plugins.Core.Client.Shared.Models.CadProgram, List<PluginVersionKey>> calbedexUsers = new Dictionary<Calbedex.Plugins.Core.Client.Shared.Models.CadProgram, List<PluginVersionKey>>();

    private List<PluginDefinition> pluginDefinitions = new List<PluginDefinition>();

    #endregion

    public PluginSettingsProvider()
    {
    }

    public CaseInsensitiveDictionary<string> GetValues()
    {
        return this.configValues;
    }

    public void SetValues(CaseInsensitiveDictionary<string> values)
    {
        this.configValues = values;
    }

    public Dictionary<Calbedex.Plugins.Core.Client.Shared.Models.CadProgram, List<PluginVersionKey>> GetProgramPlugins()
    {
        return this.calbedexUsers;
    }

    public void SetProgramPlugins(Dictionary<Calbedex.Plugins.Core.Client.Shared.Models.CadProgram, List<PluginVersionKey>> programPlugins)
    {
        this.calbedexUsers = programPlugins;
    }

    public List<PluginDefinition> GetPlugins()
    {
        return this.pluginDefinitions;
    }

    /// <summary>
    /// Setters keep the passed collection itself, so later changes by the caller show through the
    /// getters.
    /// </summary>
    public void SetPlugins(List<PluginDefinition> plugins)
    {
        this.pluginDefinitions = plugins;
    }

    public string GetConfigValue(PluginConfigKey key)
    {
        var stringKey = key.ToString();

        string value = GetFromPluginConfiguration(stringKey);
        // Blank values from definitions count as absent, so a definition cannot override the
        // global value with an empty one.
        if (string.IsNullOrWhiteSpace(value))
            value = GetPluginConfigurationValue(GetValues(), stringKey);

        return value;
    }

    public bool GetConfigBool(PluginConfigKey key)
    {
        var value = GetConfigValue(key);
        // Blank gives false; other text must read 'true' or 'false' in any case, or bool.Parse
        // throws FormatException.
        return !string.IsNullOrWhiteSpace(value) && bool.Parse(value);
    }

    public int GetConfigInt(PluginConfigKey key)
    {
        var value = 0;

        var stringValue = GetConfigValue(key);
        if (!string.IsNullOrWhiteSpace(stringValue))
            int.TryParse(stringValue, out value);

        return value;
    }

    public double GetConfigDouble(PluginConfigKey key)
    {
        var value = 0.0;

        var stringValue = GetConfigValue(key);
        // Parses with the current culture, so '1.5' can fail and become 0 where comma is the
        // decimal separator.
        if (!string.IsNullOrWhiteSpace(stringValue))
            double.TryParse(stringValue, out value);

        return value;
    }

    public IReadOnlyList<PluginVersionKey> GetProgramItems(Calbedex.Plugins.Core.Client.Shared.Models.CadProgram program)
    {
        // Unknown programs get a fresh empty read-only list rather than null.
        return this.calbedexUsers.TryGetValue(program, out var users)
            ? users.AsReadOnly()
            : new List<PluginVersionKey>().AsReadOnly();
    }

    private string GetFromPluginConfiguration(string key)
    {
        var value = string.Empty;

        var matchingPlugins = GetPlugins()
            .Select(plugin => plugin)
            .Where(plugin => plugin.Type == ValidationState.GetProgramType())
            .ToList();

        foreach (var plugin in matchingPlugins)
        {
            value = GetPluginConfigurationValue(plugin.PluginConfigurations, key);
            // Blank values move on to the next plugin; a value from an incompatible definition is
            // discarded and the search continues, so the result is empty when none qualifies.
            if (!string.IsNullOrWhiteSpace(value))
            {
                if (CheckCompatibility(plugin))
                    break;

                value = string.Empty;
            }
        }

        return value;
    }

    private static string GetPluginConfigurationValue(Dictionary<string, string> pluginConfigurations, string key)
    {
        if (pluginConfigurations == null)
            return string.Empty;

        // Values are trimmed, so whitespace-only entries read as empty.
        return pluginConfigurations.TryGetValue(key, out var value)
            ? value.Trim()
            : string.Empty;
    }

    private bool CheckCompatibility(PluginDefinition pluginDefinition)
    {
        PluginVersion currentPluginVersion = ValidationState.GetPluginVersion();

        // Rules compare the definition's version with the running one: for definition 2.0 and
        // running 2.1, VersionOrHigher and HigherThanVersion accept, while VersionExactly,
        // VersionOrLower and LowerThanVersion reject.
        if (pluginDefinition.Version == currentPluginVersion && pluginDefinition.ConfigValidity == PluginDefinition.PluginConfigurationValidity.VersionExactly)
            return true;
        if (pluginDefinition.Version <= currentPluginVersion && pluginDefinition.ConfigValidity == PluginDefinition.PluginConfigurationValidity.VersionOrHigher)
            return true;
        if (pluginDefinition.Version < currentPluginVersion && pluginDefinition.ConfigValidity == PluginDefinition.PluginConfigurationValidity.HigherThanVersion)
            return true;
        if (pluginDefinition.Version >= currentPluginVersion && pluginDefinition.ConfigValidity == PluginDefinition.PluginConfigurationValidity.VersionOrLower)
            return true;
        if (pluginDefinition.Version > currentPluginVersion && pluginDefinition.ConfigValidity == PluginDefinition.PluginConfigurationValidity.LowerThanVersion)
            return true;

        return false;
    }
}
