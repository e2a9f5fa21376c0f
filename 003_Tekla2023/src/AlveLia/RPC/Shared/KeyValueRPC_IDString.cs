/*
 * Same shape as KeyValueSharedIntString: an int Key and a string Value.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueRPC_IDString
    {
        public int Key { get; set; }

        public string Value { get; set; }
    }

}
