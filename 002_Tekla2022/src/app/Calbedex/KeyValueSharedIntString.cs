/*
 * Pairs an int key with a string value; the key defaults to zero.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueSharedIntString
    {
        public int Key { get; set; }
        public String Value { get; set; }
    }
}
