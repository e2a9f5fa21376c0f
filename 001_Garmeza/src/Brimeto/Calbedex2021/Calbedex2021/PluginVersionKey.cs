/*
 * Pairs a plugin version with an enabled flag for use as a hash key. Two keys are equal only when
 * both the flag and the version match.
 */
using VersionValidation = Calbedex.Plugins.Core.Validation.VersionValidation;

internal sealed class PluginVersionKey
{
	public readonly VersionValidation.PluginVersion Version;

	public readonly bool IsEnabled;

	public PluginVersionKey(VersionValidation.PluginVersion version, bool isEnabled)
	{
		Version = version;
		IsEnabled = isEnabled;
	}

	public override bool Equals(object obj)
	{
		if (obj is PluginVersionKey other && other.IsEnabled == IsEnabled)
		{
			return other.Version.Equals(Version);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// A boolean hashes to 1 or 0, so the same version enabled and disabled gives hashes that
		// differ by one.
		return Version.GetHashCode() * 31 + IsEnabled.GetHashCode();
	}
}
