using System;
using System.Globalization;
using System.Reflection;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// The id of an entity (file, folder, property definition, log entry) on the Calbedex service:
    /// a 64-bit number, the same value as <see cref="RPC_ID"/>, which it converts to and from.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public struct EntityId : IEquatable<EntityId>, IComparable<EntityId>
    {
        private readonly long _value;

        public EntityId(long value)
        {
            _value = value;
        }

        public long ToLong() => _value;

        public static explicit operator EntityId(long value) => new EntityId(value);

        public static explicit operator long(EntityId id) => id._value;

        public static implicit operator RPC_ID(EntityId id) => (RPC_ID)id._value;

        public static implicit operator EntityId(RPC_ID id) => new EntityId(id.ToLong());

        public static bool operator ==(EntityId a, EntityId b) => a._value == b._value;

        public static bool operator !=(EntityId a, EntityId b) => a._value != b._value;

        public bool Equals(EntityId other) => _value == other._value;

        public override bool Equals(object obj) => obj is EntityId other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public int CompareTo(EntityId other) => _value.CompareTo(other._value);

        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);

        public static EntityId Parse(string text) => new EntityId(long.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture));

        public static bool TryParse(string text, out EntityId id)
        {
            bool ok = long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long value);
            id = new EntityId(value);
            return ok;
        }
    }
}
