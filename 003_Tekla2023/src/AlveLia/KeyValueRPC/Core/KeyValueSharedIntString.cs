/*
 * Pairs a settable int Key with a settable string Value.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueSharedIntString
    {
        public int Key { get; set; }

        public string Value { get; set; }
    }

}
