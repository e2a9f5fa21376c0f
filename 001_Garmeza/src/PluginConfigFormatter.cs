/*
 * Builds a text summary of a plugin config under a fixed header line. It writes one "Key = value"
 * line for each PluginConfigKey member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Config;

internal static class PluginConfigFormatter
{
	public static string ToConfigSummary(this IPluginConfig config)
	{
		// Enum.GetValues orders keys by underlying value, not by name. Each value comes from
		// config.GetConfigValue at the time of the call.
		IEnumerable<string> values = from PluginConfigKey key in Enum.GetValues(typeof(PluginConfigKey)).Cast<PluginConfigKey>()
		select string.Format("{0} = {1}", key, config.GetConfigValue(key));
		return "Group Mapping options:" + Environment.NewLine + string.Join(Environment.NewLine, values);
	}
}
