/*
 * Holds a boolean key and an integer value; the constructor sets both through the properties,
 * which wrap their fields without checks.
 */
namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    public class KeyValueBooleanNumber
    {
        private bool _key;
        private int _value;
        public KeyValueBooleanNumber(bool key, int value)
        {
            this.Key = key;
            this.Value = value;

        }
        public bool Key
        {
            get { return _key; }
            set { _key = value; }
        }
        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
