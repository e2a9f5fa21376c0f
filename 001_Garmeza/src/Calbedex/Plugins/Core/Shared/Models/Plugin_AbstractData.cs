/*
 * Base for plugin data items whose identity is the Guid string alone. Equality, ordering and
 * hashing all use only Guid, so two items with the same Guid but different Names count as equal.
 */
using System;

namespace Calbedex.Plugins.Core.Shared.Models
{
    public abstract class Plugin_AbstractData : IComparable, IAnchorable
    {
        public string Name { get; set; }
        public string Guid { get; set; }

        public override bool Equals(object obj)
        {
            var cast = obj as Plugin_AbstractData;
            var id = cast?.Guid;
            // A null or non-Plugin_AbstractData argument yields a null id, so it equals this only
            // when Guid is also null.
            return id == Guid;
        }

        public int CompareTo(object obj)
        {
            var thisGUID = Guid;
            var otherGUID = (obj as Plugin_AbstractData)?.Guid;
            return thisGUID.CompareTo(otherGUID);
        }

        public override int GetHashCode()
        {
            var hashCode = -1407724873;
            // If Guid is null, the lifted arithmetic gives null, and GetValueOrDefault turns that
            // into 0.
            hashCode = (hashCode * -1521134295 + Guid?.GetHashCode()).GetValueOrDefault();
            return hashCode;
        }

        public override string ToString()
        {
            return Name + ResourceStrings.LookupString(-337352816) + Guid;
        }
    }
}
