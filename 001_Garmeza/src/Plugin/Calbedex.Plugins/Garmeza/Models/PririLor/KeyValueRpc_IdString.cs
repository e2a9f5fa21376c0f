/*
 * Pairs a LongId key with a string value; the constructor stores its rpcId argument as Key, and
 * the properties have no checks.
 */
namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    public class KeyValueRpc_IdString
    {
        private LongId _key;
        private string _value;
        public KeyValueRpc_IdString(LongId rpcId, string value)
        {
            this.Key = rpcId;
            this.Value = value;
        }
        public LongId Key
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
