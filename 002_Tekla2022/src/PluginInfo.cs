/*
 * Holds a plugin's name and version as mutable public fields.
 */
using System;

internal sealed class PluginInfo {
public string Name;
public Version Version;

public PluginInfo(string name, Version version) {
this.Name = name;
this.Version = version;
}
}
