using System;
using System.Globalization;
using System.Reflection;

namespace Calbedex.Shared.RPC
{
    /// <summary>
    /// The id of an entity on the Calbedex service: a 64-bit number, sent as its decimal text.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public struct RPC_ID : IEquatable<RPC_ID>, IComparable<RPC_ID>
    {
        private readonly long _value;

        public RPC_ID(long value)
        {
            _value = value;
        }

        public long ToLong() => _value;

        public static explicit operator RPC_ID(long value) => new RPC_ID(value);

        public static explicit operator long(RPC_ID id) => id._value;

        public static implicit operator LongId(RPC_ID id) => new LongId(id._value);

        public static implicit operator RPC_ID(LongId id) => new RPC_ID(id.GetValue());

        public static bool operator ==(RPC_ID a, RPC_ID b) => a._value == b._value;

        public static bool operator !=(RPC_ID a, RPC_ID b) => a._value != b._value;

        public bool Equals(RPC_ID other) => _value == other._value;

        public override bool Equals(object obj) => obj is RPC_ID other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public int CompareTo(RPC_ID other) => _value.CompareTo(other._value);

        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);

        public static RPC_ID Parse(string text) => new RPC_ID(long.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture));

        public static bool TryParse(string text, out RPC_ID id)
        {
            bool ok = long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long value);
            id = new RPC_ID(value);
            return ok;
        }
    }
}

namespace Calbedex.Shared.RPC
{
    public static class RpcIdExtensions
    {
        /// <summary>The ids as <see cref="RPC_ID"/>s (null stays null).</summary>
        public static System.Collections.Generic.List<RPC_ID> ConvertToRPC_IDs(this System.Collections.Generic.IEnumerable<long> ids)
        {
            return ids == null ? null : new System.Collections.Generic.List<RPC_ID>(System.Linq.Enumerable.Select(ids, id => new RPC_ID(id)));
        }
    }
}
