/*
 * Base for web data items whose identity is their Guid string: equality, ordering and hashing all
 * use Guid alone and ignore Name.
 */
using System;

namespace PluginCore.Shared.Models
{
	public abstract class PluginWeb_AbstractData : IComparable
	{
		private string _name;

		private string _guid;

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string Guid
		{
			get
			{
				return _guid;
			}
			set
			{
				_guid = value;
			}
		}

		public override bool Equals(object obj)
		{
			PluginWeb_AbstractData pluginWeb_AbstractData = obj as PluginWeb_AbstractData;
			// A value that is not a PluginWeb_AbstractData counts as having a null Guid, so it
			// equals this item only when this Guid is null too.
			string b = pluginWeb_AbstractData != null ? pluginWeb_AbstractData.Guid : null;
			return b == Guid;
		}

		public int CompareTo(object obj)
		{
			PluginWeb_AbstractData pluginWeb_AbstractData = obj as PluginWeb_AbstractData;
			string text = pluginWeb_AbstractData != null ? pluginWeb_AbstractData.Guid : null;
			// Uses string.Compare, so a null Guid sorts before any non-null one.
			return string.Compare(Guid, text);
		}

		public override int GetHashCode()
		{
			int x = unchecked(-1407724873 * -1521134295);
			return x + Guid.GetHashCode();
		}

		/// <summary>
		/// For example, Name "Wall" and Guid "a1" give "Wall#a1".
		/// </summary>
		public override string ToString()
		{
			return Name + "#" + Guid;
		}
	}
}
