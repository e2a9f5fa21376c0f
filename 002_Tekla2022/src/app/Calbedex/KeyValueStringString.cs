/*
 * Pairs a string key with a string value; ValidationResult uses it for its per-file lists.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueStringString
    {
        public String Key { get; set; }
        public String Value { get; set; }
    }
}
