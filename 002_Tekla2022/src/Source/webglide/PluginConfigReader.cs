/*
 * Resolves configuration values by key from two layers: first the settings inside plugin
 * definitions of the current plugin type, then a general setting store. GetString does the lookup,
 * and the typed getters parse its result, falling back to false or zero when it is blank. A
 * definition's value counts only if its version rule accepts the running plugin version, and the
 * first such definition in list order wins. Program layers for each CadProgram are kept separately
 * and handed out read-only.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;

using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Validation;
#endregion

internal sealed class PluginConfigReader : IPluginConfigReader
{
    private ValueEqualityDictionary<string> _configurationStore = new ValueEqualityDictionary<string>();

    private Dictionary<CadProgram, List<ProgramLayer>> _configurationPaths =
        new Dictionary<CadProgram, List<ProgramLayer>>();

    private List<PluginDefinition> _pluginDefinitions = new List<PluginDefinition>();

    public ValueEqualityDictionary<string> GetSettingStore()
    {
        return this._configurationStore;
    }

    public void SetSettingStore(ValueEqualityDictionary<string> value)
    {
        this._configurationStore = value;
    }

    public Dictionary<CadProgram, List<ProgramLayer>> GetProgramLayers()
    {
        return this._configurationPaths;
    }

    public void SetProgramLayers(Dictionary<CadProgram, List<ProgramLayer>> value)
    {
        this._configurationPaths = value;
    }

    public List<PluginDefinition> GetPluginDefinitions()
    {
        return this._pluginDefinitions;
    }

    public void SetPluginDefinitions(List<PluginDefinition> value)
    {
        this._pluginDefinitions = value;
    }

    /// <summary>
    /// The enum member's name is the store key. A blank plugin-level result, including a value
    /// rejected by the version check, falls back to the setting store.
    /// </summary>
    public string GetString(PluginConfigKey key)
    {
        string storeKey = key.ToString();

        string value = this.GetWithPluginConfigurations(storeKey);
        if (string.IsNullOrWhiteSpace(value) == true)
        {
            value = GetFromConfigurationStore(this.GetSettingStore(), storeKey);
        }

        return value;
    }

    public bool GetBool(PluginConfigKey key)
    {
        string value = this.GetString(key);
        // A blank value yields false. Any other text must be "true" or "false" in any letter case,
        // or bool.Parse throws FormatException.
        return string.IsNullOrWhiteSpace(value) == false && bool.Parse(value);
    }

    public int GetInt(PluginConfigKey key)
    {
        int result = 0;
        string value = this.GetString(key);
        if (string.IsNullOrWhiteSpace(value) == false)
        {
            // A value that fails to parse, such as "12x", leaves the result at 0 rather than
            // throwing.
            int.TryParse(value, out result);
        }

        return result;
    }

    public double GetDouble(PluginConfigKey key)
    {
        double result = 0;
        string value = this.GetString(key);
        if (string.IsNullOrWhiteSpace(value) == false)
        {
            // This TryParse overload uses the current culture, so where the decimal separator is a
            // comma, "1.5" parses differently or yields 0.
            double.TryParse(value, out result);
        }

        return result;
    }

    public IReadOnlyList<ProgramLayer> GetCadPrograms(CadProgram cadProgram)
    {
        List<ProgramLayer> paths;
        if (this.GetProgramLayers().TryGetValue(cadProgram, out paths) == false)
        {
            // A program with no entry gets a fresh empty list rather than null.
            return new List<ProgramLayer>().AsReadOnly();
        }

        return paths.AsReadOnly();
    }

    private string GetWithPluginConfigurations(string storeKey)
    {
        string value = string.Empty;

        List<PluginDefinition> pluginDefinitions = this.GetPluginDefinitions();

        IEnumerable<PluginDefinition> versionMatchingPluginDefinitions =
            pluginDefinitions.Select(add => add).Where(add => add.Type == VersionProvider.GetPluginType());

        // Definitions are visited in list order. One without the key is skipped, and one whose
        // value fails the version check is cleared so the search goes on.
        foreach (PluginDefinition pluginDefinition in versionMatchingPluginDefinitions.ToList())
        {
            value = GetFromConfigurationStore(pluginDefinition.PluginConfigurations, storeKey);
            if (string.IsNullOrWhiteSpace(value) == false)
            {
                if (IsVersionApplicable(pluginDefinition) == true)
                {
                    break;
                }
                else
                {
                    value = string.Empty;
                }
            }
        }

        // Returns the first version-applicable value, or an empty string when none qualifies.
        return value;
    }

    private static string GetFromConfigurationStore(
        Dictionary<string, string> configurationStore,
        string key)
    {
        if (configurationStore == null)
        {
            return string.Empty;
        }

        if (configurationStore.TryGetValue(key, out string result) == false)
        {
            return string.Empty;
        }

        // Values are trimmed, so "  42 " reads as "42" and whitespace-only text becomes empty.
        return result.Trim();
    }

    private bool IsVersionApplicable(PluginDefinition pluginDefinition)
    {
        var pluginVersion = VersionProvider.GetPluginVersion();
        // Because && binds tighter than ||, each version comparison pairs with its validity kind
        // as a separate case. For example, a definition at version 2 with VersionOrHigher applies
        // when version 3 is running, while the same definition with LowerThanVersion would not.
        if (pluginDefinition.Version == pluginVersion
            && pluginDefinition.ConfigValidity == PluginDefinition.PluginConfigurationValidity.Exact
            || (pluginDefinition.Version <= pluginVersion
            && pluginDefinition.ConfigValidity == PluginDefinition.PluginConfigurationValidity.VersionOrHigher
            || (pluginDefinition.Version < pluginVersion
            && pluginDefinition.ConfigValidity == PluginDefinition.PluginConfigurationValidity.HigherThanVersion
            || (pluginDefinition.Version >= pluginVersion
            && pluginDefinition.ConfigValidity == PluginDefinition.PluginConfigurationValidity.VersionOrLower
            || (pluginDefinition.Version > pluginVersion
            && pluginDefinition.ConfigValidity == PluginDefinition.PluginConfigurationValidity.LowerThanVersion)))))
        {
            return true;
        }

        return false;
    }
}
