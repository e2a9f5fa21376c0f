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

        /// <summary>Orders by the version numbers; versions that are not numbers come before all others, by their text.</summary>
        public int CompareTo(PluginVersion other)
        {
            if (ReferenceEquals(other, null))
            {
                return 1;
            }
            if (IsValid && other.IsValid)
            {
                return _version.CompareTo(other._version);
            }
            if (IsValid != other.IsValid)
            {
                return IsValid ? 1 : -1;
            }
            return string.CompareOrdinal(_text, other._text);
        }

        public static bool operator <(PluginVersion x, PluginVersion y)
        {
            return Compare(x, y) < 0;
        }

        public static bool operator >(PluginVersion x, PluginVersion y)
        {
            return Compare(x, y) > 0;
        }

        public static bool operator <=(PluginVersion x, PluginVersion y)
        {
            return Compare(x, y) <= 0;
        }

        public static bool operator >=(PluginVersion x, PluginVersion y)
        {
            return Compare(x, y) >= 0;
        }

        private static int Compare(PluginVersion x, PluginVersion y)
        {
            if (ReferenceEquals(x, null))
            {
                return ReferenceEquals(y, null) ? 0 : -1;
            }
            return x.CompareTo(y);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
