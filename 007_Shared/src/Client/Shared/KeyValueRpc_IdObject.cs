/*
 * Pairs an RPC_ID key with an arbitrary value; ToString returns the value only when it is a
 * string, and null otherwise.
 */
using System.Reflection;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class KeyValueRpc_IdObject
    {
        public RPC_ID Key { get; set; }
        public object Value { get; set; }

        public override string ToString() => Value as string;
    }
}
