/*
 * Mutable pair of a boolean key and an integer value, set by the constructor or later through the
 * public properties.
 */
using System.Reflection;

namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class KeyValueBooleanNumber
    {
        public KeyValueBooleanNumber(bool key, int value)
        {
            Key = key;
            Value = value;
        }

        public bool Key { get; set; }
        public int Value { get; set; }
    }
}
