/*
 * Pairs a boolean key with an integer value, both set by the constructor and still publicly
 * writable.
 */
namespace Calbedex.Plugins.Core.RPC.Models
{
    public class KeyValueBooleanNumber
    {
        public bool Key { get; set; }

        public int Value { get; set; }

        public KeyValueBooleanNumber(bool key, int value)
        {
            Key = key;
            Value = value;
        }
    }
}
