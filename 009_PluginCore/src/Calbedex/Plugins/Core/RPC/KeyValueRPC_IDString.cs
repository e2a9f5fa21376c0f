/*
 * Pairs an int key with a string value; it is the element type of
 * CAD_BoxFile.SelectableStatusKeyValues.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueRPC_IDString
    {
        private int _key;
        private string _value;

        public int Key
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
