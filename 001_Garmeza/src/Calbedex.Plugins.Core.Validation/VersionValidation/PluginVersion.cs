namespace Calbedex.Plugins.Core.Validation.VersionValidation
{
    using System;

    /// <summary>
    /// Hold the version of the plugin
    /// </summary>
    public class PluginVersion
    {
        private readonly string _text;
        private readonly Version _version;

        public PluginVersion(string version)
        {
            _text = version ?? string.Empty;
            Version.TryParse(_text.Trim(), out _version);
        }

        public bool IsValid => _version != null;

        public override bool Equals(object obj)
        {
            PluginVersion other = obj as PluginVersion;
            if (other == null)
            {
                return false;
            }
            return IsValid ? _version.Equals(other._version) : _text == other._text;
        }

        public override int GetHashCode()
        {
            return IsValid ? _version.GetHashCode() : _text.GetHashCode();
        }

        public static bool operator ==(PluginVersion x, PluginVersion y)
        {
            return ReferenceEquals(x, null) ? ReferenceEquals(y, null) : x.Equals(y);
        }

        public static bool operator !=(PluginVersion x, PluginVersion y)
        {
            return !(x == y);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
