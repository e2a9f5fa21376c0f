/*
 * Base for named items whose identity is only their Guid string: equality, ordering and hashing
 * all read Guid, and Name appears only in ToString.
 */
using System;

namespace PluginCore.Shared.Models
{
    public abstract class PluginWeb_AbstractData : IComparable
    {
        private string name;
        private string guid;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        /// <summary>
        /// Any object that is not a PluginWeb_AbstractData gives a null Guid, so it compares equal
        /// exactly when this item's own Guid is null too.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as PluginWeb_AbstractData;
            var itemGuid = item?.Guid;

            return itemGuid == Guid;
        }
        public int CompareTo(object obj)
        {
            // string.Compare puts a null Guid before any non-null one, and so does an argument of
            // another type.
            return string.Compare(Guid, (obj as PluginWeb_AbstractData)?.Guid);
        }
        public override int GetHashCode()
        {
            // Hashes Guid alone, matching Equals; a null Guid hashes to the fixed product of the
            // two constants.
            return unchecked(-1407724873 * -1521134295 + (Guid?.GetHashCode() ?? 0));
        }
        public override string ToString()
        {
            return Name + " | " + Guid;
        }
    }
}
