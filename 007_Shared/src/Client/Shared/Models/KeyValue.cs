/*
 * Mutable pair of an integer key and a string value, filled by the constructor and changeable
 * later through the public properties.
 */
using System.Reflection;

namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class KeyValueIntString
    {
        public KeyValueIntString(int key, string value)
        {
            Key = key;
            Value = value;
        }

        public int Key { get; set; }
        public string Value { get; set; }
    }
}
