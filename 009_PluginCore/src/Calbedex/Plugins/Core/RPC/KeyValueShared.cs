/*
 * A mutable string key and string value pair; the key defaults to null, and nothing checks it.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueShared
    {
        private string _key;
        private string _value;

        public string Key
        {
            get => _key;
            set => _key = value;
        }

        public string Value
        {
            get => _value;
            set => _value = value;
        }
    }
}
