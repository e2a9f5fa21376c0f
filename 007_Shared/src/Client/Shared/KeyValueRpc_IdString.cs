/*
 * Mutable pair of an RPC_ID key and a string value; the constructor sets both, and the public
 * setters let callers change them later.
 */
using System.Reflection;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class KeyValueRpc_IdString
    {
        public KeyValueRpc_IdString(RPC_ID rpcId, string value)
        {
            Key = rpcId;
            Value = value;
        }

        public RPC_ID Key { get; set; }
        public string Value { get; set; }
    }
}
