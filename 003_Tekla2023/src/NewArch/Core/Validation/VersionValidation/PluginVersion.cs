/*
 * The key pairs a plugin version with an enabled flag. Two keys are equal only when both the flag
 * and the version match, and the hash mixes both.
 */
using System;
using Calbedex.Plugins.Core.Validation.VersionValidation;

internal sealed class PluginVersionKey
{
	public readonly PluginVersion Version;

	public readonly bool IsEnabled;

	public PluginVersionKey(PluginVersion version, bool isEnabled)
	{
		Version = version;
		IsEnabled = isEnabled;
	}

	public override bool Equals(object obj)
	{
		PluginVersionKey other = obj as PluginVersionKey;
		if (other != null && other.IsEnabled == IsEnabled)
		{
			// Version must not be null here, or this call throws.
			return other.Version.Equals(Version);
		}
		return false;
	}

	public override int GetHashCode()
	{
		return Version.GetHashCode() * 31 + IsEnabled.GetHashCode();
	}
}
