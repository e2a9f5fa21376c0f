/*
 * Pairs an EntityId key with any value; ToString returns Value when it is a string and null
 * otherwise.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class KeyValueRPC_IDObject
    {
        public EntityId Key { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Value as string;
        }
    }
}
