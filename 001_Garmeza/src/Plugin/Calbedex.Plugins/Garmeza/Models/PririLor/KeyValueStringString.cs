/*
 * Holds a string key and a string value; the constructor sets both through the properties, which
 * wrap their fields without checks.
 */
namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    public class KeyValueStringString
    {
        private string _key;
        private string _value;
        public KeyValueStringString(string key, string value)
        {
            this.Key = key;
            this.Value = value;

        }
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
