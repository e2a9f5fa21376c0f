/*
 * Pairs a settable string Key with a settable string Value.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueShared
    {
        public string Key { get; set; }

        public string Value { get; set; }

    }

}
