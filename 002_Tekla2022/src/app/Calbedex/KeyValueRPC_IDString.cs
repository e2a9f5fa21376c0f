/*
 * Pairs an EntityId key with a string value; both stay freely settable.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueRPC_IDString
    {
        public EntityId Key { get; set; }
        public String Value { get; set; }
    }
}
