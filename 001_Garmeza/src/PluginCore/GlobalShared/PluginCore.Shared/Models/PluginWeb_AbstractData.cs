using System;

namespace PluginCore.Shared.Models
{
	public abstract class PluginWeb_AbstractData : IComparable
	{
		public string Name { get; set; }

		public string Guid { get; set; }

		public override bool Equals(object obj)
		{
			var v = (obj as PluginWeb_AbstractData)?.Guid;
			return v == Guid;
		}

		public int CompareTo(object obj)
		{
			var guid = (obj as PluginWeb_AbstractData)?.Guid;
			return string.Compare(Guid, guid);
		}

		public override int GetHashCode()
		{
            return unchecked(-1407724873 * -1521134295) + Guid.GetHashCode();
        }

		public override string ToString() => Name + ", Guid: " + Guid;
	}
}
