/*
 * Base for named plugin entities whose equality, ordering and hash code depend only on the Guid
 * string; Name appears only in ToString.
 */
namespace Calbedex.Plugins.Core.Shared.Models
{
    using System;

    public abstract class Plugin_AbstractData : IComparable, INamedEntity
    {
        public string Name { get; set; }

        public string Guid { get; set; }

        public override bool Equals(object obj)
        {
            return (obj as Plugin_AbstractData)?.Guid == this.Guid;
        }

        public int CompareTo(object obj)
        {
            // Ordinal comparison of Guid strings; a null Guid, including one from an object that
            // is not Plugin_AbstractData, sorts before any string.
            return String.Compare(this.Guid, (obj as Plugin_AbstractData)?.Guid, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            // A null Guid makes the nullable arithmetic yield null, which becomes 0.
            return unchecked(-1407724873 * -1521134295 + this.Guid?.GetHashCode()) ?? 0;
        }

        public override string ToString()
        {
            return this.Name + " : " + this.Guid;
        }
    }
}
