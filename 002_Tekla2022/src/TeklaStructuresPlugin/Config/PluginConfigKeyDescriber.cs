/*
 * Builds a readable dump of configuration: a header line, then one line per PluginConfigKey value
 * holding the key and what the reader returns for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Config;

internal static class PluginConfigKeyDescriber
{
    public static string DescribeConfigKeys(this IPluginConfigReader reader)
    {
        IEnumerable<string> lines = Enum.GetValues(typeof(PluginConfigKey))
            .Cast<PluginConfigKey>()
            .Select(key => string.Format(StringPool.GetString(744423158), key, reader.GetString(key)));
        return StringPool.GetString(744423197) + Environment.NewLine + string.Join(Environment.NewLine, lines);
    }
}
