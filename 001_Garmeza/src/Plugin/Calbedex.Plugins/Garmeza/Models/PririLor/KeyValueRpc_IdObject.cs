/*
 * Pairs a LongId key with any object value. ToString returns the value only when it is a string
 * and null otherwise.
 */
using System;

namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    internal class KeyValueRpc_IdObject
    {
        private LongId _key;
        private Object _value;

        public LongId Key
        {
            get { return _key; }
            set { _key = value; }
        }
        public Object Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public override string ToString()
        {
            return this.Value as string;
        }
    }
}
