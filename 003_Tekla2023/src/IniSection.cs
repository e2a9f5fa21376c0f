using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The settings of one section of an .ini file beside the plug-in assembly (see <see cref="ConfigLocator"/>):
/// "key=value" lines under "[section]".
/// </summary>
internal sealed class IniSection
{
    private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Reads the section <paramref name="section"/> of the .ini file <paramref name="path"/>; null when the file can't be read.</summary>
    public static IniSection Read(string path, string section)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return null;
        }

        IniSection settings = new IniSection();
        bool inSection = string.IsNullOrEmpty(section);
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line[0] == ';' || line[0] == '#')
            {
                continue;
            }

            if (line[0] == '[' && line[line.Length - 1] == ']')
            {
                inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                continue;
            }

            int eq = line.IndexOf('=');
            if (inSection && eq > 0)
            {
                settings.values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        return settings;
    }
}
