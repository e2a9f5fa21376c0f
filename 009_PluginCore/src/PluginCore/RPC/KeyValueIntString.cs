using System.Reflection;

namespace PluginCore.RPC
{
    /// <summary>
    /// An entry of a Box dropdown as the PluginCore RPC objects carry it (e.g. the selectable status codes of a file):
    /// the option's id and its text.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class KeyValueIntString
    {
        public KeyValueIntString()
        {
        }

        public KeyValueIntString(int key, string value)
        {
            Key = key;
            Value = value;
        }

        public int Key { get; set; }

        public string Value { get; set; }

        public override string ToString() => Value;
    }
}
