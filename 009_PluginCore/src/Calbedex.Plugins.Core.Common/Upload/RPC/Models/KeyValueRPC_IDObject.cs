/*
 * Pairs an EntityId key with any value; ToString returns the value if it is a string, and null
 * otherwise.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class KeyValueRPC_IDObject
    {
        public Calbedex.Plugins.Core.RPC.EntityId Key { get; set; }
        public object Value { get; set; }
        public override string ToString() {
            return this.Value as string;
        }
    }
}
