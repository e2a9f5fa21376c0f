/*
 * Pairs a string key with a string value, with no checks on either.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
    public class KeyValueShared
    {
        public string Key { get; set; }
        public String Value { get; set; }
    }
}
