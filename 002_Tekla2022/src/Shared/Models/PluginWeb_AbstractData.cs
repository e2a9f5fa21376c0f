/*
 * Base for web data items identified by Guid: equality, hash code and ordering all use only Guid,
 * and Name is used only in ToString.
 */
using System;

namespace PluginCore.Shared.Models
{
	public abstract class PluginWeb_AbstractData : IComparable
	{
		public string Name { get; set; }

		public string Guid { get; set; }

		public override bool Equals(object obj) => (obj as PluginWeb_AbstractData)?.Guid == this.Guid;

		public int CompareTo(object? obj) => string.Compare(Guid, (obj as PluginWeb_AbstractData)?.Guid);

		public override int GetHashCode() => unchecked(-1407724873 * -1521134295 + this.Guid.GetHashCode());

		/// <summary>
		/// Gives Name, then a fixed separator, then Guid.
		/// </summary>
		public override string ToString() => Name + StringTable.Resolve(-1556087004) + Guid;
	}
}
