/*
 * Reads plugin configuration by PluginConfigKey as a string, bool, int or double, and lists the
 * PluginVersionKey items for a CAD program. All four typed getters take the same key type, so one
 * key can be requested in any of those forms.
 */
using System.Collections.Generic;
using System.Web;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;

internal interface IPluginConfig
{
	string GetConfigValue(Calbedex.Plugins.Core.Config.PluginConfigKey key);
	bool GetConfigBool(Calbedex.Plugins.Core.Config.PluginConfigKey key);
	int GetConfigInt(Calbedex.Plugins.Core.Config.PluginConfigKey key);
	double GetConfigDouble(Calbedex.Plugins.Core.Config.PluginConfigKey key);
	System.Collections.Generic.IReadOnlyList<PluginVersionKey> GetProgramItems(CadProgram program);
}
