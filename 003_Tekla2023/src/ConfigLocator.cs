/*
 * Finds a settings file next to the assembly that defines a given type, and reads from it under a
 * name built from that type's full name. ForType checks that the file exists before it creates the
 * locator, and LoadSettings then passes the stored path and name to IniSection.Read.
 */
using System;
using System.IO;

internal sealed class ConfigLocator
{
    private readonly string path;

    private readonly string name;

    private ConfigLocator(string settingsPath, string settingsName)
    {
        path = settingsPath;
        name = settingsName;
    }

    private string GetPath()
    {
        return path;
    }

    private string GetName()
    {
        return name;
    }

    public static ConfigLocator ForType(Type type)
    {
        // A null type or a missing file both return null, so callers must check the result before
        // they call LoadSettings.
        if (type == null)
        {
            return null;
        }
        string path = Path.ChangeExtension(type.Assembly.ManifestModule.FullyQualifiedName, StringTable.GetString(-260612320));
        if (!File.Exists(path))
        {
            return null;
        }
        string settingsName = StringTable.GetString(-260612216) + type.FullName;
        return new ConfigLocator(path, settingsName);
    }

    public IniSection LoadSettings()
    {
        return IniSection.Read(GetPath(), GetName());
    }
}
